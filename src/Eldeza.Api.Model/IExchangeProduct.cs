namespace Eldeza.Api.Model;

/// <summary>
/// A product of an exchange model being built: it holds instances of new products.
/// </summary>
public interface IExchangeProduct
{
    /// <summary>
    /// The read-only view of this product.
    /// </summary>
    IReadOnlyExchangeProduct AsReadOnly();

    /// <summary>
    /// The instances this product holds.
    /// </summary>
    IReadOnlyList<IExchangeProductInstance> ProductInstances { get; }

    /// <summary>
    /// Adds an instance of <paramref name="product"/> to this product.
    /// </summary>
    IExchangeProductInstance NewProductInstance(INewExchangeProduct product);
}
