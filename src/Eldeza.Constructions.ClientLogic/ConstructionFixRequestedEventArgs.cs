/*
 * Event data for a requested fix: the product and fix kind, set once in the constructor.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

public sealed class ConstructionFixRequestedEventArgs : EventArgs
{
    public ConstructionFixRequestedEventArgs(ProductId productId, ConstructionFix fix)
    {
        ProductId = productId;
        Fix = fix;
    }

    public ProductId ProductId { get; }

    public ConstructionFix Fix { get; }
}
