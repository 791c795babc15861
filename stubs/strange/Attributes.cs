// Stand-in for StrangeIoC's binding attributes (global namespace): [Inject], [Inject(name)], [PostConstruct], [PostConstruct(order)], [Implements(typeof(I), scope)], [Mediates(typeof(V))].
using System;
using strange.extensions.injector.api;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class Inject : Attribute
{
    public Inject() { }
    public Inject(object name) { this.name = name; }
    public object name { get; set; }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : Attribute
{
    public PostConstruct() { }
    public PostConstruct(int priority) { this.priority = priority; }
    public int priority { get; set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class Implements : Attribute
{
    public Implements(Type t, InjectionBindingScope scope)
    {
        DefaultInterface = t;
        Scope = scope;
    }
    public Type DefaultInterface { get; set; }
    public InjectionBindingScope Scope { get; set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class Mediates : Attribute
{
    public Mediates(Type t) { ViewType = t; }
    public Type ViewType { get; set; }
}
