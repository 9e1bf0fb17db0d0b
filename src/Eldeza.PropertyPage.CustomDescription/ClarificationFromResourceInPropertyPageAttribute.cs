using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Gives the property's clarification (description) in the property page from a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class ClarificationFromResourceInPropertyPageAttribute : ClarificationInPropertyPageAttribute
{
    /// <summary>
    /// The text is read at display time from the resource class by the key.
    /// </summary>
    public ClarificationFromResourceInPropertyPageAttribute(string resourceName, System.Type resourceType)
    {
        ThrowIf.Argument.IsNull(resourceName, nameof(resourceName));
        ThrowIf.Argument.IsNull(resourceType, nameof(resourceType));

        ResourceName = resourceName;
        ResourceType = resourceType;
    }

    public string ResourceName { get; }

    public System.Type ResourceType { get; }
}
