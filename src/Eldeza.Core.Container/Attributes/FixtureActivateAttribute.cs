/*
 * Declares a parameterless class marker attribute; Inherited = false keeps derived classes
 * unmarked.
 */
namespace Eldeza.Core.Container.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class FixtureActivateAttribute : System.Attribute { }
}
