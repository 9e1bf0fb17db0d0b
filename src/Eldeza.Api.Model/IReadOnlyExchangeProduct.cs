namespace Eldeza.Api.Model;

/// <summary>
/// A product of a built exchange model.
/// </summary>
public interface IReadOnlyExchangeProduct
{
    /// <summary>
    /// The instances this product holds.
    /// </summary>
    IReadOnlyList<IReadOnlyExchangeProductInstance> ProductInstances { get; }
}
