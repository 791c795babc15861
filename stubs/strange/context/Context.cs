// Stand-in for StrangeIoC's contexts (strange.extensions.context.impl): Context, CrossContext and MVCSContext. A context starts in its constructor: core bindings, mapBindings, mediation of the views already under its view, Launch. The first context made is the root whose cross-context binder all later contexts share.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.implicitBind.api;
using strange.extensions.implicitBind.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class Context : IContext
    {
        // The root context; it is cleared when the root's view is destroyed.
        public static IContext firstContext;

        public object contextView { get; set; }

        public Context() { }

        public Context(object view)
        {
            var root = firstContext as Context;
            if (root == null || IsGone(root)) firstContext = this;
            contextView = view;
            var cv = view as ContextView;
            if (cv != null) cv.context = this;
            Start();
        }

        static bool IsGone(Context c)
        {
            var view = c.contextView as UnityEngine.Object;
            return c.contextView is UnityEngine.Object && view == null;
        }

        public virtual IContext Start()
        {
            addCoreComponents();
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            Launch();
            return this;
        }

        protected virtual void addCoreComponents() { }
        protected virtual void instantiateCoreComponents() { }
        protected virtual void mapBindings() { }
        protected virtual void postBindings() { }
        public virtual void Launch() { }

        public virtual void OnRemove()
        {
            if (firstContext == this) firstContext = null;
        }

        public virtual object GetContextView() { return contextView; }
        public virtual void AddView(object view) { }
        public virtual void RemoveView(object view) { }
    }

    public class CrossContext : Context
    {
        public ICrossContextInjectionBinder injectionBinder { get; set; }

        public CrossContext() { }
        public CrossContext(object view) : base(view) { }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            var root = firstContext as CrossContext;
            injectionBinder = new CrossContextInjectionBinder();
            injectionBinder.CrossContextBinder = root != null && root != this && root.injectionBinder != null
                ? root.injectionBinder.CrossContextBinder
                : new InjectionBinder();
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<IContext>().ToValue(this);
        }
    }

    public class MVCSContext : CrossContext
    {
        public ICommandBinder commandBinder { get; set; }
        public IMediationBinder mediationBinder { get; set; }
        public IImplicitBinder implicitBinder { get; set; }

        public MVCSContext() { }
        public MVCSContext(MonoBehaviour view) : base(view) { }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            var view = contextView as Component;
            if (view != null)
                injectionBinder.Bind<GameObject>().ToValue(view.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
            injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
            injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
            injectionBinder.Bind<IImplicitBinder>().To<ImplicitBinder>().ToSingleton();
        }

        protected override void instantiateCoreComponents()
        {
            base.instantiateCoreComponents();
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
            mediationBinder = injectionBinder.GetInstance<IMediationBinder>();
            implicitBinder = injectionBinder.GetInstance<IImplicitBinder>();
        }

        // Mediates the views already in the context view's hierarchy (inactive ones too) whose nearest
        // context view is this one; each view registers once only.
        protected override void postBindings()
        {
            base.postBindings();
            var root = contextView as Component;
            if (root == null) return;
            foreach (var view in root.GetComponentsInChildren<View>(true))
            {
                if (view.registeredWithContext || View.NearestContextView(view.transform) != root) continue;
                // A view that fails to mediate is logged and the scan goes on to the rest.
                // StrangeIoC does not catch here, so there the exception ends the context's start.
                try { AddView(view); }
                catch (System.Exception e) { Debug.LogError("Mediating " + view.GetType().Name + " failed: " + e); }
            }
        }

        public override void AddView(object view)
        {
            var v = view as View;
            if (v != null)
            {
                if (v.registeredWithContext) return;
                v.registeredWithContext = true;
                v.registeredContext = this;
            }
            mediationBinder.Mediate(view);
        }

        public override void RemoveView(object view)
        {
            mediationBinder.Unmediate(view);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            mediationBinder.RemoveAll();
            commandBinder.RemoveAll();
        }
    }
}
