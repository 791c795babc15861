/// <summary>
/// Holds a resource root path given at construction and an IsFirstTime flag that starts true and
/// can be changed later.
/// </summary>
public class ProjectConfiguration
{
    public ProjectConfiguration(string resourceRoot)
    {
        ResourceRoot = resourceRoot;
        IsFirstTime = true;
    }

    public string ResourceRoot { get; set; }

    public bool IsFirstTime { get; set; }
}
