/*
 * Declares a marker attribute for classes only, which derived classes do not inherit.
 */
namespace Eldeza.Core.Container.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class RegistrationValidatorAttribute : System.Attribute { }
}
