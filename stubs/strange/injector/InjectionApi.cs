// Stand-in for StrangeIoC's injection API (strange.extensions.injector.api): the injection binder and binding interfaces, the binding scope, the injection error.
using System;
using System.Collections.Generic;

namespace strange.extensions.injector.api
{
    public enum InjectionBindingScope
    {
        SINGLE_CONTEXT,
        CROSS_CONTEXT
    }

    public interface IInjectionBinding
    {
        Type key { get; }
        object name { get; }
        IInjectionBinding To<T>();
        IInjectionBinding To(Type type);
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToName(object name);
        IInjectionBinding CrossContext();
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        void Unbind<T>();
        void Unbind<T>(object name);
        void Unbind(Type key, object name = null);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding<T>(object name);
        IInjectionBinding GetBinding(Type key, object name = null);
        T GetInstance<T>();
        T GetInstance<T>(object name);
        object GetInstance(Type key, object name = null);
        // Sets the target's [Inject] properties and calls its [PostConstruct] methods.
        object Inject(object target);
        // As Inject, but the extras are injected by exact type before any binding is asked (the view into
        // its mediator, a signal's values into its command); several values of one type fill that type's
        // properties in order.
        object Inject(object target, IList<KeyValuePair<Type, object>> extras);
    }

    public interface ICrossContextInjectionBinder : IInjectionBinder
    {
        // The binder shared by every context: it holds the bindings marked CrossContext().
        IInjectionBinder CrossContextBinder { get; set; }
    }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }
}
