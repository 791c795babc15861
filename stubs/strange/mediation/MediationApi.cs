// Stand-in for StrangeIoC's mediation API (strange.extensions.mediation.api): the mediation binder and binding interfaces.
using System;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding To<T>();
        IMediationBinding To(Type mediatorType);
    }

    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
        IMediationBinding Bind(Type viewType);
        IMediationBinding GetBinding(Type viewType);
        // Injects a registered view and gives it its mediators; Unmediate removes them again.
        void Mediate(object view);
        void Unmediate(object view);
        void RemoveAll();
    }
}
