namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Replaces the property description of a value of one type by a composite description of its parts.
/// </summary>
public interface ICompositePropertyDescriptionConverter
{
    /// <summary>
    /// The type of the values whose descriptions this converter replaces.
    /// </summary>
    Type ObjectType { get; }

    /// <summary>
    /// The composite description that stands for the given one.
    /// </summary>
    IPropertyDescription Convert(IPropertyDescription propertyDescription);
}
