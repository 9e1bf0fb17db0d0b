namespace Eldeza.Api.Model;

/// <summary>
/// A new linear product (a duct segment): its length and profile are kept in the linear volume
/// family.
/// </summary>
public interface IExchangeLinearProduct : INewExchangeProduct, IReadOnlyExchangeLinearProduct
{
    /// <summary>
    /// The read-only view of this product.
    /// </summary>
    new IReadOnlyExchangeLinearProduct AsReadOnly();
}
