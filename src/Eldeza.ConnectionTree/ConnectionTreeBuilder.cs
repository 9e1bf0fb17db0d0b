/*
 * Turns placed elements into connection trees. Each element becomes a tree item whose points are
 * its equipment connection points followed by any surface incut points, and each point is indexed
 * in a ConnectionMap; elements of type TRoot are collected as roots. From each root, a depth-first
 * walk looks up the unvisited items near each point of the current item, links them as children
 * and pushes the next item to follow. A walk ends at the first problem and records its root with a
 * status, and the remaining roots are returned as good. MayAffectTrees is a separate, conservative
 * check against an existing region.
 */
using System.Collections.Generic;
using System.Linq;
using BuildingParts = Eldeza.ModelsRepository.PredefinedFamilies;
using DataProvider = Eldeza.ModelsRepository.DataProvider;
using EE = Eldeza.EquipmentConnectionPoints;
using Prisarix.Extensions;
using CP = Eldeza.CollectionsObjectPools;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.StructLinq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ConnectionTree;

/// <summary>
/// TRoot must derive from TElement, so a plain type test on each element decides whether it is a
/// root.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConnectionTreeBuilder<TElement, TRoot> : IConnectionTreeBuilder<TElement, TRoot>
    where TRoot : TElement
    where TElement : class, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade
{
    private readonly EE.IConcurrentEquipmentConnectionPointsProvider _connectionPointsProvider;

    public ConnectionTreeBuilder(EE.IConcurrentEquipmentConnectionPointsProvider connectionPointsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        _connectionPointsProvider = connectionPointsProvider;
    }

    /// <summary>
    /// Every element is indexed before any walk starts, so lookups see all elements, whatever their
    /// order in the list.
    /// </summary>
    public ResultTrees Build(IReadOnlyList<InstanceForConnectionTreeBuilding<TElement>> elements,
        ConstantDictionary<DataProvider.ProductInstanceId, DataProvider.SurfaceIncutPoints> incutPoints)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(incutPoints.IsValid, nameof(incutPoints));
        Guard.ThrowIf.Argument.IsNull(elements);
        (ConnectionMap connectionMap, ConstantSet<ConnectionTreeItem> roots)
            = CreateConnectionTree(elements.ToReadOnly(), incutPoints);
        return FillTheRoots(roots, connectionMap);
    }

    /// <summary>
    /// Leans towards true: the element counts as affecting when it is already a node of the region,
    /// is itself a root, or its equipment points can't be obtained. Otherwise it counts only when
    /// one of its points touches the region.
    /// </summary>
    public bool MayAffectTrees(ConnectionTreeRegion region, InstanceForConnectionTreeBuilding<TElement> element,
        DataProvider.SurfaceIncutPoints elementIncutPoints)
    {
        Guard.ThrowIf.Argument.IsNull(region);
        if (region.ContainsNode(element.Id) || element.Element is TRoot)
        {
            return true;
        }
        if(!_connectionPointsProvider.TryGetPoints(element.Element, element.Transformation.AsStruct(),
            out List<EE.EquipmentConnectionPoint> equipmentPoints))
        {
            return true;
        }
        foreach (IConnectionPoint point in CreateNodePoints(equipmentPoints, elementIncutPoints))
        {
            if(region.Touches(point.Position))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Makes one tree item per element and registers it in the map once per connection point, so it
    /// can be found from any of them.
    /// </summary>
    private (ConnectionMap, ConstantSet<ConnectionTreeItem>) CreateConnectionTree(
        ReadOnlyList<InstanceForConnectionTreeBuilding<TElement>> elements,
        ConstantDictionary<DataProvider.ProductInstanceId, DataProvider.SurfaceIncutPoints> incutPoints)
    {
        var pointsToTreeItemsMap = new ConnectionMap();
        ConstantSet<ConnectionTreeItem>.Builder rootsBuilder = ConstantSet.CreateBuilder<ConnectionTreeItem>();
        foreach (InstanceForConnectionTreeBuilding<TElement> element in elements)
        {
            List<IConnectionPoint> connectionPoints
                = CreateNodePoints(element, incutPoints);
            var node = new ConnectionTreeItem(element.Element, connectionPoints, element.Id);
            foreach (IConnectionPoint point in connectionPoints)
            {
                pointsToTreeItemsMap.Add(point, node);
            }
            if (element.Element is TRoot)
            {
                rootsBuilder.Add(node);
            }
        }
        return (pointsToTreeItemsMap, rootsBuilder.MoveToConstant());
    }

    /// <summary>
    /// Elements without an incut entry pass null and get equipment points only.
    /// </summary>
    private List<IConnectionPoint> CreateNodePoints(InstanceForConnectionTreeBuilding<TElement> element,
        ConstantDictionary<DataProvider.ProductInstanceId, DataProvider.SurfaceIncutPoints> incutPoints)
    {
        List<EE.EquipmentConnectionPoint> equipmentPoints
            = _connectionPointsProvider.GetPointsOrThrow(element.Element, element.Transformation.AsStruct());
        return CreateNodePoints(equipmentPoints,
            incutPoints.TryGetValue(element.Id, out DataProvider.SurfaceIncutPoints points) ? points : null);
    }

    /// <summary>
    /// Equipment points come first, then one SurfaceIncut point per incut position; the keys of the
    /// incut points are ignored.
    /// </summary>
    private static List<IConnectionPoint> CreateNodePoints(List<EE.EquipmentConnectionPoint> equipmentPoints,
        DataProvider.SurfaceIncutPoints elementIncutPoints)
    {
        var points = new List<IConnectionPoint>();
        points.EnsureCapacity(equipmentPoints.Count);
        foreach (EE.EquipmentConnectionPoint equipmentPoint in equipmentPoints)
        {
            points.Add(ConnectionPoint.Equipment(equipmentPoint));
        }
        if (elementIncutPoints is not null)
        {
            points.EnsureCapacity(elementIncutPoints.Count + points.Count);
            foreach ((DataProvider.ProductInstanceId _, Position3D position) in elementIncutPoints)
            {
                points.Add(ConnectionPoint.SurfaceIncut(position));
            }
        }
        return points;
    }

    /// <summary>
    /// Walks each root in set order. A root that an earlier walk already reported as
    /// MultipleRootsInTree is not walked again, because it shares a tree with that earlier root.
    /// </summary>
    private static ResultTrees FillTheRoots(ConstantSet<ConnectionTreeItem> roots, ConnectionMap pointsToTreeItemsMap)
    {
        ConstantList<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)>.Builder badRootsBuilder = ConstantList.CreateBuilder<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)>();
        foreach (ConnectionTreeItem root in roots)
        {
            if (!badRootsBuilder.Contains(new(root, BuildingTreeStatus.MultipleRootsInTree)))
            {
                FillSubtreeFromRoot(root, roots, pointsToTreeItemsMap, badRootsBuilder);
            }
        }
        ConstantList<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)> badRoots = badRootsBuilder.MoveToConstant();
        return new(GetGoodRoots(roots, badRoots), badRoots);
    }

    /// <summary>
    /// Good roots are all roots minus each root named in the bad list, whatever its status.
    /// </summary>
    private static ConstantList<IConnectionTreeItem> GetGoodRoots(ConstantSet<ConnectionTreeItem> allRoots,
        ConstantList<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)> badRoots)
    {
        ConstantList<IConnectionTreeItem>.Builder result = ConstantList.CreateBuilder<IConnectionTreeItem>(allRoots.Count);
        result.AddRange(allRoots.AsEnumerable());
        foreach ((IConnectionTreeItem item, _) in badRoots)
        {
            result.Remove(item);
        }
        return result.MoveToConstant();
    }

    /// <summary>
    /// Depth-first walk that uses a pooled stack and a pooled visited set, both handed back when
    /// the using scopes end. The first status other than Ok records the root and abandons the rest
    /// of this tree.
    /// </summary>
    private static void FillSubtreeFromRoot(ConnectionTreeItem root, ConstantSet<ConnectionTreeItem> roots, 
        ConnectionMap pointsToTreeItemsMap, ConstantList<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)>.Builder badRootsBuilder)
    {
        using var stackHandler = CP.StackPool<ConnectionTreeItem>.Instance.GetHandler(out Stack<ConnectionTreeItem> stack);
        using var handler = CP.HashSetPool<ConnectionTreeItem>.Instance.GetHandler(out HashSet<ConnectionTreeItem> visited);

        stack.Push(root);

        while (stack.TryPop(out ConnectionTreeItem connectionTreeItem))
        {
            // The popped item must be marked visited before the lookups. The map also lists the
            // item under its own points, and TryFillTreeItem drops visited items, so the item
            // never links to itself.
            visited.Add(connectionTreeItem);
            var connectionPoints = connectionTreeItem.ConnectionPoints.ToReadOnly();
            foreach (IConnectionPoint connection in connectionPoints)
            {
                if (pointsToTreeItemsMap.TryGetTreeItems(connection, out List<TreeItemPointPair> token))
                {
                    BuildingTreeStatus status = TryFillTreeItem(connectionTreeItem, roots,
                        token.ToReadOnly(), visited, connection, badRootsBuilder, out ConnectionTreeItem newOne);
                    if (status != BuildingTreeStatus.Ok)
                    {
                        // For MultipleRootsInTree, TryFillTreeItem has already recorded the other
                        // roots; this adds the root that started the walk.
                        badRootsBuilder.Add((root, status));
                        return;
                    }
                    // Null when the point led only to single-point items or to nothing unvisited.
                    if (newOne != null)
                    {
                        stack.Push(newOne);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sorts the unvisited items near one point into single-point items and items with several
    /// points. Two or more multi-point items at one point give ConnectionProblemInTree, and a root
    /// among the single-point items gives MultipleRootsInTree. Otherwise the single-point items are
    /// chained off the parent, and the one multi-point item, if any, hangs off the end of that
    /// chain and is returned for visiting. Example: at point P of R, with unvisited A and B (one
    /// point each) and C (three points), R→A→B is built, then C is attached to B at B's only point
    /// and returned.
    /// </summary>
    private static BuildingTreeStatus TryFillTreeItem(ConnectionTreeItem parentTreeItem, ConstantSet<ConnectionTreeItem> roots,
        ReadOnlyList<TreeItemPointPair> itemPointPairs, HashSet<ConnectionTreeItem> visited, IConnectionPoint point,
        ConstantList<(IConnectionTreeItem BadRoot, BuildingTreeStatus Status)>.Builder badRoots, out ConnectionTreeItem nextTreeItemToVisit)
    {
        nextTreeItemToVisit = null;
        var itemsWithSingleConnectionPoint = new List<TreeItemPointPair>();
        var multipleConnectionPointItems = new List<TreeItemPointPair>();
        foreach (TreeItemPointPair pair in itemPointPairs.Where(x => !visited.Contains(x.InternalTreeItem)))
        {
            if (pair.InternalTreeItem.ConnectionPoints.Count == 1)
            {
                itemsWithSingleConnectionPoint.Add(pair);
            }
            else
            {
                multipleConnectionPointItems.Add(pair);
            }
        }
        if (multipleConnectionPointItems.Count > 1)
        {
            return BuildingTreeStatus.ConnectionProblemInTree;
        }
        if (itemsWithSingleConnectionPoint.Count > 0)
        {
            List<TreeItemPointPair> nextRoots = itemsWithSingleConnectionPoint
                .Where(x => roots.Contains(x.InternalTreeItem)).ToList();
            if (nextRoots.Count > 0)
            {
                foreach (TreeItemPointPair nextRoot in nextRoots)
                {
                    badRoots.Add((nextRoot.InternalTreeItem, BuildingTreeStatus.MultipleRootsInTree));
                }
                return BuildingTreeStatus.MultipleRootsInTree;
            }
            parentTreeItem = ChainItemPointPairs(point, itemsWithSingleConnectionPoint.ToReadOnly(),
                parentTreeItem, visited);
            point = parentTreeItem.ConnectionPoints.Single();
        }
        if (multipleConnectionPointItems.Count == 0)
        {
            return BuildingTreeStatus.Ok;
        }
        TreeItemPointPair nextChildPair = multipleConnectionPointItems.First();
        ConnectionTreeItem nextTreeItem = nextChildPair.InternalTreeItem;
        // A multi-point item is not marked visited until it is popped. If it already has a parent,
        // it was reached along a second path, and the failed link is reported as a cycle.
        if (!parentTreeItem.TryAddChild(nextChildPair, point))
        {
            return BuildingTreeStatus.CycleInTree;
        }
        nextTreeItemToVisit = nextTreeItem;
        return BuildingTreeStatus.Ok;
    }

    /// <summary>
    /// Links each single-point item under the previous one, forming a straight chain from the
    /// parent. Each is marked visited because chained items are never pushed on the stack. Returns
    /// the last link.
    /// </summary>
    private static ConnectionTreeItem ChainItemPointPairs(IConnectionPoint point, ReadOnlyList<TreeItemPointPair> items,
        ConnectionTreeItem parentTreeItem, HashSet<ConnectionTreeItem> visited)
    {
        foreach (TreeItemPointPair pair in items)
        {
            parentTreeItem.TryAddChild(pair, point);
            visited.Add(pair.InternalTreeItem);
            parentTreeItem = pair.InternalTreeItem;
        }
        return parentTreeItem;
    }
}
