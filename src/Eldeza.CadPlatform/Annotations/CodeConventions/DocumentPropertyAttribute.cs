using System;

namespace Eldeza.CadPlatform.Annotations.CodeConventions
{
    /// <summary>
    /// Documents a property of the CAD platform's public API.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class DocumentPropertyAttribute : Attribute
    {
        public DocumentPropertyAttribute(string description)
        {
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Description = description;
        }

        public string Description { get; }
    }
}
