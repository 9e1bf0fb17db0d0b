namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Replaces a property description by the composite (expandable) one of its value's type.
/// </summary>
public interface ICompositePropertyDescriptionMap
{
    /// <summary>
    /// The composite description of the property; null when no converter is registered for its value's type.
    /// </summary>
    IPropertyDescription? TryMap(IPropertyDescription propertyDescription);
}
