namespace Eldeza.Api.Model;

/// <summary>
/// Property values by their descriptions; setting a value of a product adds the value's family to
/// the product.
/// </summary>
public interface IExchangePropertyValues : IReadOnlyExchangePropertyValues
{
    /// <summary>
    /// Sets the value of a property.
    /// </summary>
    void SetValue<T>(IExchangePropertyDescription<T> propertyDescription, T value);

    /// <summary>
    /// Sets the value of an enumeration property.
    /// </summary>
    void SetValue<T>(IExchangePropertyEnumDescription<T> propertyDescription, T value) where T : Enum;

    /// <summary>
    /// Marks a family to be taken off the owning product when the model is built.
    /// </summary>
    void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription);

    /// <summary>
    /// Removes the values of every property of a family.
    /// </summary>
    void RemoveValues(IExchangeFamilyDescription familyDescription);
}
