namespace Eldeza.Core.Container.Attributes
{
    /// <summary>
    /// Marks a class that checks the loaded assemblies (IAssemblyValidator) in debug builds.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class AssemblyValidatorAttribute : System.Attribute { }
}
