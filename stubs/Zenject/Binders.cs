// Stand-in for Zenject's binding syntax (Bind/To/From/As binders) (Zenject), written for this project's callers.
using System;

namespace Zenject
{
    internal enum BindingSource
    {
        NewObject,
        Instance,
        NewComponentOnNewGameObject,
        Method
    }

    /// <summary>
    /// One binding of a contract type in a container: what to build and whether to share it.
    /// </summary>
    internal class Binding
    {
        public Type ContractType;
        public Type ConcreteType;
        public bool IsSingle;
        public BindingSource Source;
        public object Instance;
        // For BindingSource.Method: builds the object, not yet injected.
        public Func<object> Method;
    }

    /// <summary>
    /// Last step of a binding: the scope.
    /// </summary>
    public class ScopeBinder
    {
        internal readonly Binding Binding;

        internal ScopeBinder(Binding binding)
        {
            Binding = binding;
        }

        /// <summary>
        /// One instance per concrete type and container, shared by every AsSingle binding to it.
        /// </summary>
        public void AsSingle()
        {
            Binding.IsSingle = true;
        }

        /// <summary>
        /// A new instance on every resolve.
        /// </summary>
        public void AsTransient()
        {
            Binding.IsSingle = false;
        }
    }

    /// <summary>
    /// Where the bound object comes from.
    /// </summary>
    public class FromBinder : ScopeBinder
    {
        internal FromBinder(Binding binding) : base(binding)
        {
        }

        public ScopeBinder FromInstance(object instance)
        {
            Binding.Source = BindingSource.Instance;
            Binding.Instance = instance;
            Binding.ConcreteType = instance.GetType();
            return this;
        }

        /// <summary>
        /// A new GameObject named after the concrete type, with the concrete type added as component.
        /// </summary>
        public ScopeBinder FromNewComponentOnNewGameObject()
        {
            Binding.Source = BindingSource.NewComponentOnNewGameObject;
            return this;
        }
    }

    public class ConcreteBinderNonGeneric : FromBinder
    {
        internal ConcreteBinderNonGeneric(Binding binding) : base(binding)
        {
        }

        public FromBinder To(Type concreteType)
        {
            Binding.ConcreteType = concreteType;
            return this;
        }
    }

    public class ConcreteBinderGeneric<TContract> : FromBinder
    {
        internal ConcreteBinderGeneric(Binding binding) : base(binding)
        {
        }

        public FromBinder To<TConcrete>() where TConcrete : TContract
        {
            Binding.ConcreteType = typeof(TConcrete);
            return this;
        }
    }

    public class FactoryBinder<TParam1, TParam2, TValue, TFactory> where TFactory : Factory<TParam1, TParam2, TValue>
    {
        private readonly DiContainer container;
        private readonly Binding binding;

        internal FactoryBinder(DiContainer container, Binding binding)
        {
            this.container = container;
            this.binding = binding;
        }

        /// <summary>
        /// The factory's Create calls a TCustom that the container builds and injects.
        /// </summary>
        public void FromFactory<TCustom>() where TCustom : IFactory<TParam1, TParam2, TValue>
        {
            binding.Method = () =>
            {
                TFactory factory = (TFactory)container.Construct(typeof(TFactory));
                factory.Provider = container.Instantiate<TCustom>();
                return factory;
            };
        }
    }

    /// <summary>
    /// Handler binding of a payload-less signal: on Fire the container gives the handler and the
    /// chosen method runs.
    /// </summary>
    public class SignalBinder<TSignal> where TSignal : Signal<TSignal>
    {
        private readonly DiContainer container;

        internal SignalBinder(DiContainer container)
        {
            this.container = container;
        }

        public SignalHandlerScopeBinder To<THandler>(Func<THandler, Action> method)
        {
            SignalHandlerScopeBinder scope = new SignalHandlerScopeBinder();
            Action handler = () => method((THandler)container.GetSignalHandler(typeof(THandler), scope.IsSingle))();
            container.AddSignalHandler(typeof(TSignal), handler);
            return scope;
        }
    }

    /// <summary>
    /// Handler binding of a signal with payload: on Fire the container gives the handler and the
    /// chosen method runs with the payload.
    /// </summary>
    public class SignalBinder<TParam1, TSignal> where TSignal : Signal<TParam1, TSignal>
    {
        private readonly DiContainer container;

        internal SignalBinder(DiContainer container)
        {
            this.container = container;
        }

        public SignalHandlerScopeBinder To<THandler>(Func<THandler, Action<TParam1>> method)
        {
            SignalHandlerScopeBinder scope = new SignalHandlerScopeBinder();
            Action<TParam1> handler = param1 => method((THandler)container.GetSignalHandler(typeof(THandler), scope.IsSingle))(param1);
            container.AddSignalHandler(typeof(TSignal), handler);
            return scope;
        }
    }

    public class SignalHandlerScopeBinder
    {
        internal bool IsSingle;

        /// <summary>
        /// One handler for every Fire (the container's single instance of the handler type).
        /// </summary>
        public void AsSingle()
        {
            IsSingle = true;
        }

        /// <summary>
        /// A new handler for each Fire.
        /// </summary>
        public void AsTransient()
        {
            IsSingle = false;
        }
    }
}
