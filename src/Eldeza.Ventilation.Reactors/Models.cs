/*
 * Holds immutable data passed through pressure-loss calculation over a connection tree.
 * ItemWithChildIds pairs an item id with an optional child id and, through record value equality,
 * keys DirectedItems, whose directed items in turn key CalculatedPressureLosses. MainLineSegment
 * groups directed items under one speed.
 */
using System.Collections.Generic;
using Guard;
using Eldeza.ConnectionTree;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.Reactors
{
    public record struct ItemWithChildIds(ProductInstanceId OwnId, ProductInstanceId? ChildId = null);

    internal sealed class MainLineSegment
    {
        public MainLineSegment(
            IReadOnlyList<DirectedConnectionTreeItem> segmentItems,
            Speed speed)
        {
            // Only the item list is null-checked; speed is stored as given.
            Guard.ThrowIf.Argument.IsNull(segmentItems, "segmentItems");

            SegmentItems = segmentItems;
            Speed = speed;
        }

        public IReadOnlyList<DirectedConnectionTreeItem> SegmentItems { get; }

        public Speed Speed { get; }
    }

    public record struct PressureLossCalculatedData(
        IConnectionTreeItem Root,
        ConstantList<IConnectionTreeItem> RootToLeavesTree,
        ConstantDictionary<ItemWithChildIds, DirectedConnectionTreeItem> DirectedItems,
        ConstantDictionary<DirectedConnectionTreeItem, Pascal> CalculatedPressureLosses);

    /// <summary>
    /// TotalPressureLoss stays null unless a caller supplies it.
    /// </summary>
    public readonly record struct PressureLossCalculationResult(Pascal PressureLoss, Pascal? TotalPressureLoss = null);
}
