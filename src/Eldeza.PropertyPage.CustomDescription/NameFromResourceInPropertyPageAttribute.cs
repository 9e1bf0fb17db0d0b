using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Gives the property's name in the property page from a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class NameFromResourceInPropertyPageAttribute : System.Attribute
{
    /// <summary>
    /// The text is read at display time from the resource class by the key.
    /// </summary>
    public NameFromResourceInPropertyPageAttribute(string name, System.Type resourceType)
    {
        ThrowIf.Argument.IsNull(name, nameof(name));
        ThrowIf.Argument.IsNull(resourceType, nameof(resourceType));

        Name = name;
        ResourceType = resourceType;
    }

    public string Name { get; }

    public System.Type ResourceType { get; }
}
