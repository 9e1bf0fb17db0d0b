/*
 * An exchange product that refers to a product of an existing model by its identifier.
 */
using System.ComponentModel;
using Eldeza.Api.Model.Identifiers;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

internal sealed class ExistingExchangeProduct: ExchangeProductBase, IExistingExchangeProduct
{
    /// <summary>
    /// A null identifier is rejected, so ProductId and ToString always have a value to show.
    /// </summary>
    public ExistingExchangeProduct(EldezaModelId productId)
    {
        Guard.ThrowIf.Argument.IsNull(productId);
        ProductId = productId;
    }

    /// <summary>
    /// An identifier of an original model product.
    /// </summary>
    public EldezaModelId ProductId { get; }

    /// <inheritdoc cref="IReadOnlyExchangeProduct.ProductInstances"/>
    IReadOnlyList<IReadOnlyExchangeProductInstance> IReadOnlyExchangeProduct.ProductInstances => ProductInstances;

    /// <inheritdoc cref="IExchangeProduct.AsReadOnly"/>
    public override IReadOnlyExistingExchangeProduct AsReadOnly() => this;

    /// <inheritdoc cref="object.ToString()"/>
    [Localizable(false)]
    public override string ToString() => $"ProductId: {ProductId}";
}
