using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Gives the property's category in the property page from a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class CategoryFromResourceInPropertyPageAttribute : System.Attribute
{
    /// <summary>
    /// The text is read at display time from the resource class by the key.
    /// </summary>
    public CategoryFromResourceInPropertyPageAttribute(string category, System.Type resourceType)
    {
        ThrowIf.Argument.IsNull(category, nameof(category));
        ThrowIf.Argument.IsNull(resourceType, nameof(resourceType));

        Category = category;
        ResourceType = resourceType;
    }

    public string Category { get; }

    public System.Type ResourceType { get; }
}
