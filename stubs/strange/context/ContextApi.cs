// Stand-in for StrangeIoC's context API (strange.extensions.context.api): IContext and the ContextKeys binding names.
namespace strange.extensions.context.api
{
    public enum ContextKeys
    {
        // Name of the context view's GameObject binding: [Inject(ContextKeys.CONTEXT_VIEW)] GameObject.
        CONTEXT_VIEW
    }

    public interface IContext
    {
        void Launch();
        void OnRemove();
        object GetContextView();
        // A view registers with its context (gets injected and mediated) and leaves it when destroyed.
        void AddView(object view);
        void RemoveView(object view);
    }
}
