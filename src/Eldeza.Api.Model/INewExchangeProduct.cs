namespace Eldeza.Api.Model;

/// <summary>
/// A product the exchange model creates: its families and property values.
/// </summary>
public interface INewExchangeProduct : IExchangeProduct, IExchangePropertyContainer, IReadOnlyNewExchangeProduct
{
    /// <summary>
    /// The read-only view of this product.
    /// </summary>
    new IReadOnlyNewExchangeProduct AsReadOnly();

    /// <summary>
    /// Adds a family to the product.
    /// </summary>
    void AddFamilyDescription(IExchangeFamilyDescription familyDescription);

    /// <summary>
    /// Marks a family to be taken off the product when the model is built.
    /// </summary>
    void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription);
}
