using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// A product the trace routing windows offer, with the name they show for it (written from its callers, Eldeza.CadManualTraceRouting.Commands's
/// joint element lists and choice: no folder holds this namespace).
/// </summary>
public readonly struct TraceRoutingNamedProduct
{
    public TraceRoutingNamedProduct(ProductId productId, string productName)
    {
        Guard.ThrowIf.Argument.IsNull(productName);

        ProductId   = productId;
        ProductName = productName;
    }

    public ProductId ProductId { get; }

    public string ProductName { get; }

    /// <summary>
    /// False for a default value, which holds no product name.
    /// </summary>
    public bool IsValid => ProductName is not null;
}
