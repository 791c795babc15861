// Stand-in for StrangeIoC's command API (strange.extensions.command.api): the command binder and binding interfaces.
using System;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding To(Type commandType);
        ICommandBinding InSequence();
        ICommandBinding Once();
        ICommandBinding Pooled();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
        ICommandBinding Bind(object key);
        void Unbind(object key);
        // Runs the commands bound to the key with the given values.
        void ReactTo(object key, object[] data);
        // Drops every binding (and listener) of this binder; used when its context goes.
        void RemoveAll();
    }
}
