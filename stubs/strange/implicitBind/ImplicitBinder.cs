// Stand-in for StrangeIoC's implicit binder (strange.extensions.implicitBind.api/impl): scans the loaded assemblies for [Implements] and [Mediates] classes in the given namespaces and binds them.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using strange.extensions.implicitBind.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace strange.extensions.implicitBind.api
{
    public interface IImplicitBinder
    {
        void ScanForAnnotatedClasses(params string[] usingNamespaces);
    }
}

namespace strange.extensions.implicitBind.impl
{
    public class ImplicitBinder : IImplicitBinder
    {
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        [Inject]
        public IMediationBinder mediationBinder { get; set; }

        static readonly ConcurrentDictionary<Assembly, Type[]> annotated = new ConcurrentDictionary<Assembly, Type[]>();

        // [Implements(I, scope)]: I -> the class as a singleton (cross-context for CROSS_CONTEXT), unless I is
        // bound already; [Mediates(V)]: V -> the class in the mediation binder.
        public void ScanForAnnotatedClasses(params string[] usingNamespaces)
        {
            // All loaded assemblies but the system ones are scanned here. StrangeIoC scans only
            // its one set assembly, which by default is the executing one.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var type in Annotated(assembly))
                {
                    var ns = type.Namespace ?? "";
                    if (!usingNamespaces.Any(n => ns == n || ns.StartsWith(n + "."))) continue;
                    foreach (Implements attr in type.GetCustomAttributes(typeof(Implements), false))
                    {
                        var key = attr.DefaultInterface ?? type;
                        if (injectionBinder.GetBinding(key) != null) continue;
                        var binding = injectionBinder.Bind(key).To(type).ToSingleton();
                        if (attr.Scope == InjectionBindingScope.CROSS_CONTEXT) binding.CrossContext();
                    }
                    foreach (Mediates attr in type.GetCustomAttributes(typeof(Mediates), false))
                        mediationBinder.Bind(attr.ViewType).To(type);
                }
        }

        static Type[] Annotated(Assembly assembly)
        {
            if (assembly.IsDynamic) return new Type[0];
            var name = assembly.GetName().Name ?? "";
            if (name == "mscorlib" || name == "netstandard" || name.StartsWith("System") || name.StartsWith("Microsoft"))
                return new Type[0];
            return annotated.GetOrAdd(assembly, a =>
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                return types.Where(t => t.IsDefined(typeof(Implements), false) || t.IsDefined(typeof(Mediates), false)).ToArray();
            });
        }
    }
}
