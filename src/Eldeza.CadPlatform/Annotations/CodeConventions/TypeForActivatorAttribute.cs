using System;

namespace Eldeza.CadPlatform.Annotations.CodeConventions
{
    /// <summary>
    /// Marks a type that is created through <see cref="Activator"/> rather than by the container,
    /// so it keeps a public parameterless constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class TypeForActivatorAttribute : Attribute
    {
    }
}
