/*
 * Turns per-segment pressure losses of a ventilation connection tree into a result for each item,
 * holding the item's local loss and, where shown, its total loss down to the leaves. Summarize
 * walks the root-to-leaves list backwards so that each child's running total exists before its
 * parent needs it. At a splitter, CalculatePressureLossesInSplitterBranches builds each branch's
 * total, and GetMainBranch picks the heaviest branch, asking the main line finder to break ties by
 * length. SetTotalPressureLossInNotMainBranches then writes totals onto the branches that were not
 * chosen, and the root's total is filled in last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.StructLinq;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.Reactors;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CalculatedPressureLossResultsSummarizer : ICalculatedPressureLossResultsSummarizer
{
    private readonly IMainLineFinder _mainLineFinder;

    public CalculatedPressureLossResultsSummarizer(IMainLineFinder mainLineFinder)
    {
        ThrowIf.Argument.IsNull(mainLineFinder, nameof(mainLineFinder));

        _mainLineFinder = mainLineFinder;
    }

    /// <summary>
    /// Expects rootToLeavesTree to list every parent before its children; otherwise the lookup of a
    /// child's running total throws. Directed segments are keyed by (item, child), and a missing
    /// child marks the segment of a leaf or of a lone root.
    /// </summary>
    public ReadOnlyDictionary<ProductInstanceId, PressureLossCalculationResult> Summarize(PressureLossCalculatedData pressureLossCalculatedData)
    {
        var root = pressureLossCalculatedData.Root;
        var rootToLeavesTree = pressureLossCalculatedData.RootToLeavesTree;
        var calculatedPressureLosses = pressureLossCalculatedData.CalculatedPressureLosses;
        var directedItems = pressureLossCalculatedData.DirectedItems;

        ThrowIf.Precondition.Failed(root.FamilyFacade is ISystemEnterVentilationEquipment, "Three root must be a system enter!");
        ThrowIf.Precondition.Failed(rootToLeavesTree.Count > 0, "rootToLeavesTree is empty!");
        ThrowIf.Precondition.Failed(rootToLeavesTree[0].Equals(root), "First item from rootToLeavesTree is not a root node!");

        if (rootToLeavesTree.Count == 1) // there is only root item (system enter) in project with some item with pressure loss
        {
            // With no children, the segment is keyed by the root alone, and its loss serves as
            // both the local and the total value.
            var branchToRootDirected = directedItems[new ItemWithChildIds(root.InstanceId)];
            var pressureLoss = calculatedPressureLosses[branchToRootDirected];
            return new Dictionary<ProductInstanceId, PressureLossCalculationResult>(1)
                    {
                        { root.InstanceId, new PressureLossCalculationResult(pressureLoss, pressureLoss) }
                    };
        }

        var totalPressureLosses = new Dictionary<ProductInstanceId, Pascal>();
        var results = new Dictionary<ProductInstanceId, PressureLossCalculationResult>();

        // Going from the end of the list to the start means every child is finished, with its
        // running total set, before its parent is reached.
        for (int i = rootToLeavesTree.Count - 1; i >= 0; i--)
        {
            var treeItem = rootToLeavesTree[i];
            var children = treeItem.Children;

            if (children.Count < 2)
            {
                var childrenId = children.Count == 0 ? default(ProductInstanceId?) : children.Single().Value.TreeItem.InstanceId;
                var branchToParentDirected = directedItems[new ItemWithChildIds(treeItem.InstanceId, childrenId)];
                var pressureLoss = calculatedPressureLosses[branchToParentDirected];

                // Running total down a single path: a local loss of 4 Pa over a child total of 10
                // Pa gives 14 Pa, while a leaf's total is just its own loss.
                totalPressureLosses[treeItem.InstanceId] = childrenId.HasValue ? pressureLoss + totalPressureLosses[childrenId.Value] : pressureLoss;
                // Only the local loss is stored here; a total is added later if this item starts a
                // non-main branch of a splitter, or if it is the root.
                results[treeItem.InstanceId] = new PressureLossCalculationResult(pressureLoss);
                continue;
            }

            var pressureLossesInBranches = CalculatePressureLossesInSplitterBranches(treeItem, directedItems, calculatedPressureLosses, totalPressureLosses);
            var (mainBranchId, totalPressureLossInMainBranch, pressureLossInMainBranch) = GetMainBranch(treeItem, pressureLossesInBranches);

            // The splitter's running total follows only the heaviest branch, so branches of 35 Pa
            // and 28 Pa give 35 Pa.
            totalPressureLosses[treeItem.InstanceId] = totalPressureLossInMainBranch;

            var treeItemHasSurfaceIncutOnEveryConnectionPoint = children.Keys.All(c => c.Kind.IsSurfaceIncut);

            // The splitter reports the loss of its segment into the main branch, not a sum over
            // all its segments.
            results[treeItem.InstanceId] = new PressureLossCalculationResult(
                pressureLossInMainBranch,
                treeItemHasSurfaceIncutOnEveryConnectionPoint ? null : totalPressureLossInMainBranch // hide pressure loss in splitters with surface incuts on every point
            );

            // The children are already in results because they came later in the list, so their
            // local losses can be kept while their totals are added.
            SetTotalPressureLossInNotMainBranches(results, pressureLossesInBranches, mainBranchId);
        }

        // The root has no parent splitter to set its total, so the total is set here; for a
        // splitter root this also replaces a total hidden because of surface incuts.
        results[root.InstanceId] = new PressureLossCalculationResult(results[root.InstanceId].PressureLoss, totalPressureLosses[root.InstanceId]);

        return results;
    }

    private (ProductInstanceId Id, Pascal TotalPressureLoss, Pascal PressureLoss) GetMainBranch(
        IConnectionTreeItem treeItem,
        ReadOnlyDictionary<ProductInstanceId, (Pascal TotalPressureLoss, Pascal PressureLoss)> pressureLossesInBranches)
    {
        var branchesWithMaxTotalPressureLoss = GetBranchesWithMaxTotalPressureLoss(pressureLossesInBranches);

        if (branchesWithMaxTotalPressureLoss.Count == 1)
        {
            return branchesWithMaxTotalPressureLoss[0];
        }

        // On a tie, the line search is limited to the tied children. The item at index 1 of the
        // returned line is taken as the branch start, so the line must hold at least two items,
        // and that item must be one of the splitter's branches.
        var allowedChildren = branchesWithMaxTotalPressureLoss.Select(b => b.Id).ToHashSet();
        var mainLine = _mainLineFinder.FindMainLineByLength(treeItem, childId => allowedChildren.Contains(childId));
        var mainLineStart = mainLine[1];
        var mainBranchId = mainLineStart.ConnectionTreeItem.InstanceId;
        var (totalPressureLossInMainBranch, pressureLossInMainBranch) = pressureLossesInBranches[mainBranchId];

        return (mainBranchId, totalPressureLossInMainBranch, pressureLossInMainBranch);
    }

    private static void SetTotalPressureLossInNotMainBranches(
        Dictionary<ProductInstanceId, PressureLossCalculationResult> results,
        ReadOnlyDictionary<ProductInstanceId, (Pascal TotalPressureLoss, Pascal PressureLoss)> pressureLossesInBranches,
        ProductInstanceId mainBranchConnectedTreeItemId)
    {
        // Each non-main branch gets the total flowing through it, including the splitter's segment
        // into it, and its local loss stays unchanged.
        foreach (var (treeItemId, (totalPressureLossFlowingThrough, _)) in pressureLossesInBranches)
        {
            if (treeItemId.Equals(mainBranchConnectedTreeItemId)) { continue; }

            results[treeItemId] = new PressureLossCalculationResult(results[treeItemId].PressureLoss, totalPressureLossFlowingThrough);
        }
    }

    private static Dictionary<ProductInstanceId, (Pascal TotalPressureLoss, Pascal PressureLoss)> CalculatePressureLossesInSplitterBranches(
        IConnectionTreeItem splitter,
        ConstantDictionary<ItemWithChildIds, DirectedConnectionTreeItem> directedItems,
        ConstantDictionary<DirectedConnectionTreeItem, Pascal> calculatedPressureLosses,
        IReadOnlyDictionary<ProductInstanceId, Pascal> totalPressureLosses)
    {
        var pressureLossesInBranches = new Dictionary<ProductInstanceId, (Pascal TotalPressureLoss, Pascal PressureLoss)>(splitter.Children.Count);

        foreach (var (_, child) in splitter.Children)
        {
            var childId = child.TreeItem.InstanceId;
            var branchDirected = directedItems[new ItemWithChildIds(splitter.InstanceId, childId)];
            var pressureLoss = calculatedPressureLosses[branchDirected];
            // Each branch pairs the segment loss with that loss plus the child's running total: a
            // 5 Pa segment over a 30 Pa child gives (35 Pa, 5 Pa).
            var totalPressureLoss = totalPressureLosses[childId] + pressureLoss;

            pressureLossesInBranches[childId] = (totalPressureLoss, pressureLoss);
        }

        return pressureLossesInBranches;
    }

    private static List<(ProductInstanceId Id, Pascal TotalPressureLoss, Pascal PressureLoss)> GetBranchesWithMaxTotalPressureLoss(
        ReadOnlyDictionary<ProductInstanceId, (Pascal TotalPressureLoss, Pascal PressureLoss)> pressureLossesInBranches)
    {
        var maxPressureLoss = Pascal.Zero;
        var result = new List<(ProductInstanceId Id, Pascal TotalPressureLoss, Pascal PressureLoss)>();

        foreach (var (treeItemId, (totalPressureLossFlowingThrough, pressureLoss)) in pressureLossesInBranches)
        {
            // Starting from zero, a larger total beyond Pascal.Epsilon restarts the list, and a
            // total equal to the current maximum within epsilon is appended, so totals of 20, 35
            // and 35 leave both 35 entries.
            if (totalPressureLossFlowingThrough.GreaterThan(maxPressureLoss, Pascal.Epsilon))
            {
                maxPressureLoss = totalPressureLossFlowingThrough;
                result.Clear();
                result.Add((treeItemId, totalPressureLossFlowingThrough, pressureLoss));
            }
            else if(totalPressureLossFlowingThrough.Equals(maxPressureLoss, Pascal.Epsilon))
            {
                result.Add((treeItemId, totalPressureLossFlowingThrough, pressureLoss));
            }
        }

        return result;
    }
}
