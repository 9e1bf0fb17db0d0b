/*
 * Orders products by display name, falling back to ModelObjectId so products with equal names
 * still get a fixed order.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal static class ProductNameOrder
{
    internal static int Compare(string leftName, ProductId leftId, string rightName, ProductId rightId)
    {
        Guard.ThrowIf.Argument.IsNull(leftName, nameof(leftName));
        Guard.ThrowIf.Argument.IsNull(rightName, nameof(rightName));

        // Both names go through ObjectNames.OrUntitled before DisplayNameComparer compares them.
        int nameComparison = DisplayNameComparer.Instance.Compare(ObjectNames.OrUntitled(leftName),
                                                                  ObjectNames.OrUntitled(rightName));
        return nameComparison == 0 ? leftId.ModelObjectId.CompareTo(rightId.ModelObjectId) : nameComparison;
    }
}
