// Stand-in for Zenject's DiContainer (Zenject), written for this project's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Dependency injection container. Bindings are kept in the order they were made; objects are
    /// built lazily on first resolve and then injected ([Inject] fields and properties, then [Inject]
    /// methods, base class first). What a container does not bind it asks its parent for.
    /// </summary>
    public class DiContainer
    {
        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<Type, InjectInfo> injectInfos = new ConcurrentDictionary<Type, InjectInfo>();

        // Transient objects being built on this thread, to report a circular dependency instead of
        // overflowing the stack.
        [ThreadStatic]
        private static List<Type> transientsInProgress;

        private readonly DiContainer parentContainer;
        private readonly List<Binding> bindings = new List<Binding>();
        // One instance per concrete type (AsSingle) in this container.
        private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
        private readonly HashSet<Type> declaredSignals = new HashSet<Type>();
        private readonly Dictionary<Type, List<Delegate>> signalHandlers = new Dictionary<Type, List<Delegate>>();

        public DiContainer() : this(null)
        {
        }

        public DiContainer(DiContainer parentContainer)
        {
            this.parentContainer = parentContainer;
            Bind<DiContainer>().FromInstance(this);
        }

        public DiContainer ParentContainer
        {
            get { return parentContainer; }
        }

        #region binding

        public ConcreteBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteBinderGeneric<TContract>(AddBinding(typeof(TContract)));
        }

        public ConcreteBinderNonGeneric Bind(Type contractType)
        {
            return new ConcreteBinderNonGeneric(AddBinding(contractType));
        }

        /// <summary>
        /// Drops this container's bindings of the contract and binds it anew. Instances already built
        /// stay in the singleton store, so binding a concrete type again gives the same instance.
        /// </summary>
        public ConcreteBinderGeneric<TContract> Rebind<TContract>()
        {
            bindings.RemoveAll(binding => binding.ContractType == typeof(TContract));
            return Bind<TContract>();
        }

        public FactoryBinder<TParam1, TParam2, TValue, TFactory> BindFactory<TParam1, TParam2, TValue, TFactory>()
            where TFactory : Factory<TParam1, TParam2, TValue>
        {
            Binding binding = AddBinding(typeof(TFactory));
            binding.IsSingle = true;
            binding.Source = BindingSource.Method;
            binding.Method = () => Construct(typeof(TFactory));
            return new FactoryBinder<TParam1, TParam2, TValue, TFactory>(this, binding);
        }

        /// <summary>
        /// Makes the signal resolvable: one instance per container, carrying the handlers bound to
        /// it with BindSignal.
        /// </summary>
        public void DeclareSignal<TSignal>() where TSignal : SignalBase
        {
            declaredSignals.Add(typeof(TSignal));
            Binding binding = AddBinding(typeof(TSignal));
            binding.IsSingle = true;
            binding.Source = BindingSource.Method;
            binding.Method = () =>
            {
                SignalBase signal = (SignalBase)Construct(typeof(TSignal));
                signal.Handlers = GetSignalHandlerList(typeof(TSignal));
                return signal;
            };
        }

        public SignalBinder<TSignal> BindSignal<TSignal>() where TSignal : Signal<TSignal>
        {
            return new SignalBinder<TSignal>(this);
        }

        public SignalBinder<TParam1, TSignal> BindSignal<TParam1, TSignal>() where TSignal : Signal<TParam1, TSignal>
        {
            return new SignalBinder<TParam1, TSignal>(this);
        }

        private Binding AddBinding(Type contractType)
        {
            Binding binding = new Binding();
            binding.ContractType = contractType;
            binding.ConcreteType = contractType;
            binding.Source = BindingSource.NewObject;
            bindings.Add(binding);
            return binding;
        }

        #endregion

        #region resolving

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            for (DiContainer container = this; container != null; container = container.parentContainer)
            {
                Binding binding = container.FindOwnBinding(contractType);
                if (binding != null)
                {
                    return container.Provide(binding);
                }
            }
            throw new ZenjectException("No binding for " + TypeName(contractType) + " in the container or its parents; the game must bind what it injects.");
        }

        /// <summary>
        /// Like Resolve, but gives null when nothing binds the contract.
        /// </summary>
        public TContract TryResolve<TContract>() where TContract : class
        {
            for (DiContainer container = this; container != null; container = container.parentContainer)
            {
                Binding binding = container.FindOwnBinding(typeof(TContract));
                if (binding != null)
                {
                    return (TContract)container.Provide(binding);
                }
            }
            return null;
        }

        /// <summary>
        /// Every binding of the contract, this container's first, then its parents', in binding order.
        /// </summary>
        public List<TContract> ResolveAll<TContract>()
        {
            List<TContract> result = new List<TContract>();
            for (DiContainer container = this; container != null; container = container.parentContainer)
            {
                result.AddRange(container.ResolveOwn<TContract>());
            }
            return result;
        }

        /// <summary>
        /// The objects of this container's own bindings of the contract, in binding order.
        /// </summary>
        internal List<TContract> ResolveOwn<TContract>()
        {
            List<TContract> result = new List<TContract>();
            foreach (Binding binding in bindings.FindAll(b => b.ContractType == typeof(TContract)))
            {
                result.Add((TContract)Provide(binding));
            }
            return result;
        }

        private Binding FindOwnBinding(Type contractType)
        {
            List<Binding> matches = bindings.FindAll(binding => binding.ContractType == contractType);
            if (matches.Count > 1)
            {
                throw new ZenjectException("Found " + matches.Count + " bindings for " + TypeName(contractType) + " where one was expected.");
            }
            return matches.Count == 1 ? matches[0] : null;
        }

        private object Provide(Binding binding)
        {
            if (binding.Source == BindingSource.Instance)
            {
                return binding.Instance;
            }
            if (binding.IsSingle)
            {
                return ProvideSingle(binding.ConcreteType, () => ConstructFor(binding));
            }

            if (transientsInProgress == null)
            {
                transientsInProgress = new List<Type>();
            }
            if (transientsInProgress.Contains(binding.ConcreteType))
            {
                throw new ZenjectException("Circular dependency: transient " + TypeName(binding.ConcreteType) + " needs itself while it is being built.");
            }
            transientsInProgress.Add(binding.ConcreteType);
            try
            {
                object instance = ConstructFor(binding);
                Inject(instance);
                return instance;
            }
            finally
            {
                transientsInProgress.Remove(binding.ConcreteType);
            }
        }

        /// <summary>
        /// The container's one instance of the type; a new one is stored before it is injected, so
        /// injected members may refer back to it.
        /// </summary>
        private object ProvideSingle(Type concreteType, Func<object> construct)
        {
            object instance;
            if (singletons.TryGetValue(concreteType, out instance))
            {
                return instance;
            }
            instance = construct();
            singletons[concreteType] = instance;
            Inject(instance);
            return instance;
        }

        private object ConstructFor(Binding binding)
        {
            switch (binding.Source)
            {
                case BindingSource.NewComponentOnNewGameObject:
                    return new GameObject(binding.ConcreteType.Name).AddComponent(binding.ConcreteType);
                case BindingSource.Method:
                    return binding.Method();
                default:
                    return Construct(binding.ConcreteType);
            }
        }

        /// <summary>
        /// A new object of the type through its parameterless constructor (any access level), not yet
        /// injected.
        /// </summary>
        internal object Construct(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new ZenjectException("Cannot build " + TypeName(type) + ": it is abstract or an interface; bind it To<> a concrete type.");
            }
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor == null)
            {
                throw new ZenjectException("Cannot build " + TypeName(type) + ": it has no parameterless constructor.");
            }
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        #endregion

        #region instantiating and injecting

        /// <summary>
        /// A new injected object of the type, bound or not.
        /// </summary>
        public T Instantiate<T>()
        {
            object instance = Construct(typeof(T));
            Inject(instance);
            return (T)instance;
        }

        /// <summary>
        /// Clones the prefab and injects every MonoBehaviour in the clone. As the prefab is inactive
        /// while cloned, Awake and OnEnable of the clone run after the injection.
        /// </summary>
        public GameObject InstantiatePrefab(GameObject prefab)
        {
            bool wasActive = prefab.activeSelf;
            if (wasActive)
            {
                prefab.SetActive(false);
            }
            GameObject clone = Object.Instantiate(prefab);
            if (wasActive)
            {
                prefab.SetActive(true);
            }
            foreach (MonoBehaviour behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }
            if (wasActive)
            {
                clone.SetActive(true);
            }
            return clone;
        }

        /// <summary>
        /// Fills the object's [Inject] fields and properties, then calls its [Inject] methods, base
        /// class members first.
        /// </summary>
        public void Inject(object injectable)
        {
            InjectInfo info = injectInfos.GetOrAdd(injectable.GetType(), BuildInjectInfo);
            foreach (MemberInfo member in info.Members)
            {
                FieldInfo field = member as FieldInfo;
                if (field != null)
                {
                    field.SetValue(injectable, ResolveMember(field.FieldType, member, injectable));
                }
                else
                {
                    PropertyInfo property = (PropertyInfo)member;
                    property.SetValue(injectable, ResolveMember(property.PropertyType, member, injectable));
                }
            }
            foreach (MethodInfo method in info.Methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    arguments[i] = ResolveMember(parameters[i].ParameterType, method, injectable);
                }
                method.Invoke(injectable, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        private object ResolveMember(Type type, MemberInfo member, object injectable)
        {
            try
            {
                return Resolve(type);
            }
            catch (ZenjectException e)
            {
                throw new ZenjectException("Cannot inject " + TypeName(member.DeclaringType) + "." + member.Name + " (" + TypeName(type) + ") into "
                    + TypeName(injectable.GetType()) + ": " + e.Message, e);
            }
        }

        private static InjectInfo BuildInjectInfo(Type type)
        {
            List<Type> hierarchy = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                hierarchy.Insert(0, t);
            }
            InjectInfo info = new InjectInfo();
            foreach (Type t in hierarchy)
            {
                foreach (FieldInfo field in t.GetFields(MemberFlags))
                {
                    if (field.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.Members.Add(field);
                    }
                }
                foreach (PropertyInfo property in t.GetProperties(MemberFlags))
                {
                    if (property.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.Members.Add(property);
                    }
                }
            }
            foreach (Type t in hierarchy)
            {
                foreach (MethodInfo method in t.GetMethods(MemberFlags))
                {
                    if (method.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.Methods.Add(method);
                    }
                }
            }
            return info;
        }

        private class InjectInfo
        {
            public readonly List<MemberInfo> Members = new List<MemberInfo>();
            public readonly List<MethodInfo> Methods = new List<MethodInfo>();
        }

        #endregion

        #region signals

        /// <summary>
        /// The handler object for one Fire: the container's single instance, or a new one.
        /// </summary>
        internal object GetSignalHandler(Type handlerType, bool single)
        {
            if (single)
            {
                return ProvideSingle(handlerType, () => Construct(handlerType));
            }
            object handler = Construct(handlerType);
            Inject(handler);
            return handler;
        }

        /// <summary>
        /// Adds the handler to the signal of the container that declares it (this one or a parent),
        /// or of this container when none has declared it yet.
        /// </summary>
        internal void AddSignalHandler(Type signalType, Delegate handler)
        {
            DiContainer declaring = this;
            for (DiContainer container = this; container != null; container = container.parentContainer)
            {
                if (container.declaredSignals.Contains(signalType))
                {
                    declaring = container;
                    break;
                }
            }
            declaring.GetSignalHandlerList(signalType).Add(handler);
        }

        private List<Delegate> GetSignalHandlerList(Type signalType)
        {
            List<Delegate> handlers;
            if (!signalHandlers.TryGetValue(signalType, out handlers))
            {
                handlers = new List<Delegate>();
                signalHandlers[signalType] = handlers;
            }
            return handlers;
        }

        #endregion

        internal static string TypeName(Type type)
        {
            string name = type.IsNested ? TypeName(type.DeclaringType) + "." + type.Name : type.Name;
            if (!type.IsGenericType)
            {
                return name;
            }
            int tick = name.LastIndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }
            List<string> arguments = new List<string>();
            foreach (Type argument in type.GetGenericArguments())
            {
                arguments.Add(TypeName(argument));
            }
            return name + "<" + string.Join(", ", arguments) + ">";
        }
    }
}
