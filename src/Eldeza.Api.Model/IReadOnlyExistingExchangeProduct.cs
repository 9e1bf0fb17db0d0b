using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// A reference to a product that exists in the model already.
/// </summary>
public interface IReadOnlyExistingExchangeProduct : IReadOnlyExchangeProduct
{
    /// <summary>
    /// The id of the existing product.
    /// </summary>
    EldezaModelId ProductId { get; }
}
