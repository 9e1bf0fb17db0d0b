using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Gives the watermark the property's editor shows while no value is set, from a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class WatermarkFromResourceInPropertyPageAttribute : WatermarkInPropertyPageAttribute
{
    /// <summary>
    /// The text is read at display time from the resource class by the key.
    /// </summary>
    public WatermarkFromResourceInPropertyPageAttribute(string resourceName, System.Type resourceType)
    {
        ThrowIf.Argument.IsNull(resourceName, nameof(resourceName));
        ThrowIf.Argument.IsNull(resourceType, nameof(resourceType));

        ResourceName = resourceName;
        ResourceType = resourceType;
    }

    public string ResourceName { get; }

    public System.Type ResourceType { get; }
}
