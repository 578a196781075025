// Stand-in for Zenject's v5 signals Signal<TSelf> and Signal<TParam,TSelf> (Zenject), written for this project's callers.
using System;
using System.Collections.Generic;

namespace Zenject
{
    /// <summary>
    /// Common part of the signals: the handlers bound with DiContainer.BindSignal, shared with the
    /// container that declared the signal.
    /// </summary>
    public abstract class SignalBase
    {
        internal List<Delegate> Handlers;

        internal Delegate[] GetHandlers()
        {
            return Handlers == null ? new Delegate[0] : Handlers.ToArray();
        }
    }

    /// <summary>
    /// Signal without payload. Fire runs the bound handlers, then every listener; listeners added or
    /// removed while firing take effect from the next Fire.
    /// </summary>
    public abstract class Signal<TDerived> : SignalBase where TDerived : Signal<TDerived>
    {
        private readonly List<Action> listeners = new List<Action>();

        public void Listen(Action listener)
        {
            listeners.Add(listener);
        }

        public void Unlisten(Action listener)
        {
            listeners.Remove(listener);
        }

        public void Fire()
        {
            foreach (Delegate handler in GetHandlers())
            {
                ((Action)handler)();
            }
            foreach (Action listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    /// <summary>
    /// Signal with one payload. Fire runs the bound handlers, then every listener; listeners added or
    /// removed while firing take effect from the next Fire.
    /// </summary>
    public abstract class Signal<TParam1, TDerived> : SignalBase where TDerived : Signal<TParam1, TDerived>
    {
        private readonly List<Action<TParam1>> listeners = new List<Action<TParam1>>();

        public void Listen(Action<TParam1> listener)
        {
            listeners.Add(listener);
        }

        public void Unlisten(Action<TParam1> listener)
        {
            listeners.Remove(listener);
        }

        public void Fire(TParam1 param1)
        {
            foreach (Delegate handler in GetHandlers())
            {
                ((Action<TParam1>)handler)(param1);
            }
            foreach (Action<TParam1> listener in listeners.ToArray())
            {
                listener(param1);
            }
        }
    }
}
