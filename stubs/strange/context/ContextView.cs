// Stand-in for StrangeIoC's ContextView (strange.extensions.context.impl): the MonoBehaviour that holds a context; destroying it removes the context.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            if (context != null) context.OnRemove();
        }
    }
}
