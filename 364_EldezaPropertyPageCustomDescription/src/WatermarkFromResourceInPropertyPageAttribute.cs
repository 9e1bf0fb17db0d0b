using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Gives the watermark the property's editor shows while no value is set, from a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class WatermarkFromResourceInPropertyPageAttribute : System.Attribute
{
    /// <summary>
    /// The text is read at display time from the resource class by the key.
    /// </summary>
    public WatermarkFromResourceInPropertyPageAttribute(string resourceKey, System.Type resourceType)
    {
        ThrowIf.Argument.IsNull(resourceKey, nameof(resourceKey));
        ThrowIf.Argument.IsNull(resourceType, nameof(resourceType));

        ResourceKey = resourceKey;
        ResourceType = resourceType;
    }

    public string ResourceKey { get; }

    public System.Type ResourceType { get; }
}
