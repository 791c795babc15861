// Stand-in for StrangeIoC's mediation (strange.extensions.mediation.impl): View registers with the nearest context up its hierarchy (on Awake, else on Start, else with the root context); the mediation binder adds, injects and registers its mediators, and removes them when the view is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        public bool registeredWithContext { get; set; }
        internal IContext registeredContext;

        protected virtual void Awake()
        {
            if (!registeredWithContext) RegisterWithContext(false);
        }

        protected virtual void Start()
        {
            if (!registeredWithContext) RegisterWithContext(true);
        }

        protected virtual void OnDestroy()
        {
            var context = registeredContext;
            registeredContext = null;
            if (context != null) context.RemoveView(this);
        }

        void RegisterWithContext(bool lastTry)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var cv = t.GetComponent<ContextView>();
                if (cv != null && cv.context != null)
                {
                    cv.context.AddView(this);
                    return;
                }
            }
            // With no context at all, the view stays unregistered and nothing is reported.
            // StrangeIoC throws a MediationException on this last try.
            if (lastTry && Context.firstContext != null) Context.firstContext.AddView(this);
        }

        internal static ContextView NearestContextView(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var cv = t.GetComponent<ContextView>();
                if (cv != null) return cv;
            }
            return null;
        }
    }

    public class Mediator : MonoBehaviour
    {
        // Not copied by Instantiate, so a mediator cloned along with its view is told apart and reused.
        internal bool registered;

        public virtual void PreRegister() { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class MediationBinding : IMediationBinding
    {
        public MediationBinding(Type viewType) { key = viewType; }

        public Type key { get; private set; }
        public readonly List<Type> mediators = new List<Type>();

        public IMediationBinding To<T>() { return To(typeof(T)); }

        public IMediationBinding To(Type mediatorType)
        {
            if (!mediators.Contains(mediatorType)) mediators.Add(mediatorType);
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
        readonly Dictionary<object, List<Mediator>> mediated = new Dictionary<object, List<Mediator>>(ReferenceEqualityComparer.Instance);

        public IMediationBinding Bind<T>() { return Bind(typeof(T)); }

        // Binding a view type again (explicitly or by [Mediates]) adds to its existing binding.
        public IMediationBinding Bind(Type viewType)
        {
            MediationBinding binding;
            if (!bindings.TryGetValue(viewType, out binding)) bindings[viewType] = binding = new MediationBinding(viewType);
            return binding;
        }

        public IMediationBinding GetBinding(Type viewType)
        {
            MediationBinding binding;
            return bindings.TryGetValue(viewType, out binding) ? binding : null;
        }

        public void Mediate(object view)
        {
            if (mediated.ContainsKey(view)) return;
            var list = new List<Mediator>();
            mediated[view] = list;
            injectionBinder.Inject(view);
            var binding = (MediationBinding)GetBinding(view.GetType());
            var component = view as Component;
            if (binding == null || component == null) return;
            var extras = new List<KeyValuePair<Type, object>>
            {
                new KeyValuePair<Type, object>(view.GetType(), view),
                new KeyValuePair<Type, object>(binding.key, view)
            };
            foreach (var type in binding.mediators)
            {
                var mediator = component.GetComponent(type) as Mediator;
                if (mediator == null || mediator.registered || mediator.GetType() != type)
                    mediator = (Mediator)component.gameObject.AddComponent(type);
                mediator.registered = true;
                list.Add(mediator);
                injectionBinder.Inject(mediator, extras);
                mediator.PreRegister();
                mediator.OnRegister();
            }
        }

        public void Unmediate(object view)
        {
            List<Mediator> list;
            if (!mediated.TryGetValue(view, out list)) return;
            mediated.Remove(view);
            foreach (var mediator in list)
            {
                mediator.OnRemove();
                if (mediator != null) UnityEngine.Object.Destroy(mediator);
            }
        }

        public void RemoveAll()
        {
            foreach (var view in mediated.Keys.ToList())
            {
                var v = view as View;
                if (v != null) v.registeredContext = null;
                Unmediate(view);
            }
        }
    }
}
