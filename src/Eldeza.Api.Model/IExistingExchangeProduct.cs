namespace Eldeza.Api.Model;

/// <summary>
/// A reference to a product that exists in the model already; it can hold new instances.
/// </summary>
public interface IExistingExchangeProduct : IExchangeProduct, IReadOnlyExistingExchangeProduct
{
    /// <summary>
    /// The read-only view of this product.
    /// </summary>
    new IReadOnlyExistingExchangeProduct AsReadOnly();
}
