// Stand-in for StrangeIoC's injector (strange.extensions.injector.impl): bindings by type and name, values, singletons, property injection by [Inject], [PostConstruct], and the cross-context binder that every context falls back to.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        internal InjectionBinder owner;
        internal Type valueType;
        internal object value;
        internal bool hasValue, valueInjected, isSingleton, isCrossContext;
        internal object instance;

        public InjectionBinding(InjectionBinder owner, Type key)
        {
            this.owner = owner;
            this.key = key;
        }

        public Type key { get; private set; }
        public object name { get; internal set; }

        public IInjectionBinding To<T>() { return To(typeof(T)); }

        public IInjectionBinding To(Type type)
        {
            valueType = type;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            this.value = value;
            hasValue = true;
            valueInjected = false;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            var binder = owner;
            binder.Remove(this);
            this.name = name;
            binder.Register(this);
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            isCrossContext = true;
            owner.MoveToCrossContext(this);
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();

        public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }

        // A new binding replaces any binding of the same type and name in this binder.
        public virtual IInjectionBinding Bind(Type key)
        {
            // StrangeIoC does not replace a binding this way. There a second non-weak binding of
            // the same key and name is a conflict, and resolving that key throws.
            var binding = new InjectionBinding(this, key);
            Register(binding);
            return binding;
        }

        internal void Register(InjectionBinding binding)
        {
            binding.owner = this;
            bindings[(binding.key, binding.name)] = binding;
        }

        internal void Remove(InjectionBinding binding)
        {
            InjectionBinding current;
            if (bindings.TryGetValue((binding.key, binding.name), out current) && current == binding)
                bindings.Remove((binding.key, binding.name));
        }

        internal virtual void MoveToCrossContext(InjectionBinding binding) { }

        public void Unbind<T>() { Unbind(typeof(T), null); }
        public void Unbind<T>(object name) { Unbind(typeof(T), name); }
        public virtual void Unbind(Type key, object name = null) { bindings.Remove((key, name)); }

        public IInjectionBinding GetBinding<T>() { return GetBinding(typeof(T), null); }
        public IInjectionBinding GetBinding<T>(object name) { return GetBinding(typeof(T), name); }

        public virtual IInjectionBinding GetBinding(Type key, object name = null)
        {
            InjectionBinding binding;
            return bindings.TryGetValue((key, name), out binding) ? binding : null;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }
        public T GetInstance<T>(object name) { return (T)GetInstance(typeof(T), name); }

        public object GetInstance(Type key, object name = null)
        {
            var binding = GetBinding(key, name) as InjectionBinding;
            if (binding == null)
                throw new InjectionException("No binding for " + key.FullName + (name == null ? "" : " named " + name));
            return Resolve(binding);
        }

        // Dependencies of what a binding makes are resolved through this binder (the asking context).
        object Resolve(InjectionBinding binding)
        {
            if (binding.hasValue)
            {
                if (!binding.valueInjected && binding.value != null)
                {
                    binding.valueInjected = true;
                    Inject(binding.value);
                }
                return binding.value;
            }
            if (binding.isSingleton)
            {
                if (binding.instance == null)
                {
                    // Stored before injection, so singletons that inject each other get this instance.
                    binding.instance = Create(binding.valueType ?? binding.key);
                    Inject(binding.instance);
                }
                return binding.instance;
            }
            return Inject(Create(binding.valueType ?? binding.key));
        }

        static object Create(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new InjectionException("No concrete type bound for " + type.FullName);
            // Only a parameterless constructor is used here. StrangeIoC also injects constructor
            // parameters, choosing a [Construct] constructor or else the one with the fewest
            // parameters.
            return Activator.CreateInstance(type, true);
        }

        public object Inject(object target) { return Inject(target, null); }

        public object Inject(object target, IList<KeyValuePair<Type, object>> extras)
        {
            // A null target gives null in this stub; StrangeIoC throws an InjectionException
            // instead.
            if (target == null) return null;
            Type type = target.GetType();
            Dictionary<Type, int> used = null;
            foreach (var point in InjectPoints(type))
            {
                object value = null;
                bool found = false;
                if (extras != null && point.name == null)
                {
                    var matching = extras.Where(e => e.Key == point.type).Select(e => e.Value).ToList();
                    if (matching.Count > 0)
                    {
                        if (used == null) used = new Dictionary<Type, int>();
                        int n;
                        used.TryGetValue(point.type, out n);
                        value = matching[Math.Min(n, matching.Count - 1)];
                        used[point.type] = n + 1;
                        found = true;
                    }
                }
                if (!found)
                {
                    var binding = GetBinding(point.type, point.name) as InjectionBinding;
                    if (binding == null)
                        throw new InjectionException("No binding for " + point.type.FullName
                            + (point.name == null ? "" : " named " + point.name)
                            + " to inject into " + type.FullName + "." + point.setter.Name.Replace("set_", ""));
                    value = Resolve(binding);
                }
                point.setter.Invoke(target, new[] { value });
            }
            foreach (var m in PostConstructs(type))
            {
                try { m.Invoke(target, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            return target;
        }

        sealed class InjectPoint
        {
            public Type type;
            public object name;
            public MethodInfo setter;
        }

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly ConcurrentDictionary<Type, InjectPoint[]> pointCache = new ConcurrentDictionary<Type, InjectPoint[]>();
        static readonly ConcurrentDictionary<Type, MethodInfo[]> postCache = new ConcurrentDictionary<Type, MethodInfo[]>();

        // [Inject] properties of the type and its base types (base types first), public or not.
        static InjectPoint[] InjectPoints(Type type)
        {
            return pointCache.GetOrAdd(type, t =>
            {
                var levels = new List<Type>();
                for (var c = t; c != null && c != typeof(object); c = c.BaseType) levels.Insert(0, c);
                var byName = new Dictionary<string, InjectPoint>();
                var order = new List<string>();
                foreach (var level in levels)
                    foreach (var p in level.GetProperties(Declared))
                    {
                        var attr = p.GetCustomAttribute<Inject>(true);
                        var setter = p.GetSetMethod(true);
                        // Non-public [Inject] properties are injected too here; StrangeIoC injects
                        // only public ones.
                        if (attr == null || setter == null) continue;
                        if (!byName.ContainsKey(p.Name)) order.Add(p.Name);
                        byName[p.Name] = new InjectPoint { type = p.PropertyType, name = attr.name, setter = setter };
                    }
                return order.Select(n => byName[n]).ToArray();
            });
        }

        // [PostConstruct] methods, base types first, then by their priority.
        static MethodInfo[] PostConstructs(Type type)
        {
            return postCache.GetOrAdd(type, t =>
            {
                var found = new List<MethodInfo>();
                var seen = new HashSet<MethodInfo>();
                for (var c = t; c != null && c != typeof(object); c = c.BaseType)
                    found.InsertRange(0, c.GetMethods(Declared).Where(m =>
                        m.GetCustomAttribute<PostConstruct>(true) != null && m.GetParameters().Length == 0
                        && seen.Add(m.GetBaseDefinition())));
                return found.OrderBy(m => m.GetCustomAttribute<PostConstruct>(true).priority).ToArray();
            });
        }
    }

    // A context's binder: its own bindings first, then those of the shared cross-context binder.
    public class CrossContextInjectionBinder : InjectionBinder, ICrossContextInjectionBinder
    {
        public IInjectionBinder CrossContextBinder { get; set; }

        public override IInjectionBinding GetBinding(Type key, object name = null)
        {
            var binding = base.GetBinding(key, name);
            if (binding == null && CrossContextBinder != null) binding = CrossContextBinder.GetBinding(key, name);
            return binding;
        }

        internal override void MoveToCrossContext(InjectionBinding binding)
        {
            var shared = CrossContextBinder as InjectionBinder;
            if (shared == null) return;
            Remove(binding);
            shared.Register(binding);
        }
    }
}
