// Stand-in for StrangeIoC's signals (strange.extensions.signal.api/impl): Signal with 0 to 4 values, AddListener, AddOnce, RemoveListener, RemoveAllListeners, Dispatch.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.api
{
    public interface IBaseSignal
    {
        // The value types a dispatch carries, in order (the signal command binder injects them by type).
        List<Type> GetTypes();
        void AddBaseListener(Action<IBaseSignal, object[]> callback);
        void RemoveBaseListener(Action<IBaseSignal, object[]> callback);
    }
}

namespace strange.extensions.signal.impl
{
    public class BaseSignal : IBaseSignal
    {
        readonly List<Delegate> listeners = new List<Delegate>();
        readonly List<Delegate> onceListeners = new List<Delegate>();
        readonly List<Action<IBaseSignal, object[]>> baseListeners = new List<Action<IBaseSignal, object[]>>();

        public virtual List<Type> GetTypes() { return new List<Type>(); }

        public void AddBaseListener(Action<IBaseSignal, object[]> callback)
        {
            if (callback != null && !baseListeners.Contains(callback)) baseListeners.Add(callback);
        }

        public void RemoveBaseListener(Action<IBaseSignal, object[]> callback) { baseListeners.Remove(callback); }

        protected void Add(Delegate listener)
        {
            if (listener != null && !listeners.Contains(listener)) listeners.Add(listener);
        }

        protected void AddOnceListener(Delegate listener)
        {
            if (listener != null && !onceListeners.Contains(listener)) onceListeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            listeners.Remove(listener);
            onceListeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
            onceListeners.Clear();
        }

        // Listeners are called over copies, so a listener may add or remove listeners while it runs.
        protected void Send(Action<Delegate> invoke, object[] values)
        {
            var once = onceListeners.ToArray();
            onceListeners.Clear();
            foreach (var l in listeners.ToArray()) invoke(l);
            foreach (var l in once) invoke(l);
            foreach (var b in baseListeners.ToArray()) b(this, values);
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) { Add(callback); }
        public void AddOnce(Action callback) { AddOnceListener(callback); }
        public void RemoveListener(Action callback) { Remove(callback); }
        public void Dispatch() { Send(l => ((Action)l)(), new object[0]); }
    }

    public class Signal<T> : BaseSignal
    {
        public override List<Type> GetTypes() { return new List<Type> { typeof(T) }; }
        public void AddListener(Action<T> callback) { Add(callback); }
        public void AddOnce(Action<T> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T> callback) { Remove(callback); }
        public void Dispatch(T t) { Send(l => ((Action<T>)l)(t), new object[] { t }); }
    }

    public class Signal<T, U> : BaseSignal
    {
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U) }; }
        public void AddListener(Action<T, U> callback) { Add(callback); }
        public void AddOnce(Action<T, U> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T, U> callback) { Remove(callback); }
        public void Dispatch(T t, U u) { Send(l => ((Action<T, U>)l)(t, u), new object[] { t, u }); }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V) }; }
        public void AddListener(Action<T, U, V> callback) { Add(callback); }
        public void AddOnce(Action<T, U, V> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T, U, V> callback) { Remove(callback); }
        public void Dispatch(T t, U u, V v) { Send(l => ((Action<T, U, V>)l)(t, u, v), new object[] { t, u, v }); }
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) }; }
        public void AddListener(Action<T, U, V, W> callback) { Add(callback); }
        public void AddOnce(Action<T, U, V, W> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T, U, V, W> callback) { Remove(callback); }
        public void Dispatch(T t, U u, V v, W w) { Send(l => ((Action<T, U, V, W>)l)(t, u, v, w), new object[] { t, u, v, w }); }
    }
}
