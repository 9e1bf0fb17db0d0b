/*
 * Attaches a provider type and a required description to a method or constructor; overriding
 * members do not inherit it.
 */
using System;

namespace Eldeza.CadPlatform.Annotations.CodeConventions
{
    /// <summary>
    /// Documents a method or constructor of the CAD platform's public API.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, Inherited = false)]
    public sealed class DocumentMethodAttribute : Attribute
    {
        public DocumentMethodAttribute(DocumentationProviderType providerType, string description)
        {
            // Attribute constructors run when reflection reads the attribute, so a null
            // description throws then, not at compile time.
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            ProviderType = providerType;
            Description = description;
        }

        public DocumentationProviderType ProviderType { get; }

        public string Description { get; }
    }
}
