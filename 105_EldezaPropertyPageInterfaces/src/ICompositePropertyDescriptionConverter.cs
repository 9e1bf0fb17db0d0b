namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Turns the description of a property of one value type into a composite (expandable) description; the classes are
/// marked with <see cref="CompositePropertyDescriptionConverterAttribute"/>.
/// </summary>
public interface ICompositePropertyDescriptionConverter
{
    /// <summary>
    /// The value type whose descriptions this converter turns.
    /// </summary>
    Type ObjectType { get; }

    IPropertyDescription Convert(IPropertyDescription propertyDescription);
}
