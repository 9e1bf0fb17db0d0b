/*
 * Finds the longest path from a root down its connection tree, as an ordered list of items with
 * their entry and exit point kinds. A depth-first search uses an explicit stack of MainLineSegment
 * values, each holding the path so far, the next item with its entry point, and the length walked.
 * The length through an item comes from the equipment lengths provider when both points have tags,
 * otherwise from the straight distance between the points. Candidate ends are weighed at items
 * whose children all hang on surface incut points, and the longest candidate is kept.
 */
using Eldeza.HVAC.ValueObjects;
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Предоставляет методы для поиска главной линии (максимальной по длине) в дереве подключения.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MainLineFinder : IMainLineFinder
{
    private readonly IConcurrentEquipmentLengthsProvider _equipmentLengthsProvider;

    /// <summary>
    /// Конструирует поиск главной линии в дереве подключения.
    /// </summary>
    /// <param name="equipmentLengthsProvider">Провайдер длин неделимых участков внутри семейств <see cref="IEquipmentFacade"/>.</param>
    public MainLineFinder(IConcurrentEquipmentLengthsProvider equipmentLengthsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(equipmentLengthsProvider);
        _equipmentLengthsProvider = equipmentLengthsProvider;
    }

    /// <summary>
    /// Идентифицирует узлы системы участвующие в главной линии.
    /// </summary>
    /// <param name="root">Корень дерева.</param>
    /// <param name="rootChildrenSelector">Необязательный параметр с фильтром, активного для верхнего уровня.</param>
    /// <returns>Узлы находящиеся на главной линии.</returns>
    public IReadOnlyList<DirectedConnectionTreeItem> FindMainLineByLength(
        IConnectionTreeItem root,
        Predicate<ProductInstanceId>? rootChildrenSelector = null)
    {
        Guard.ThrowIf.Argument.IsNull(root);
        // Best length so far; with the >= test, a later candidate equal within Epsilon replaces an
        // earlier one.
        Distance distance = Distance.Zero;
        ImmutableArray<DirectedConnectionTreeItem> directedItems = ImmutableArray<DirectedConnectionTreeItem>.Empty;
        var stack = new Stack<MainLineSegment>();
        // A subtree root is entered through its parent's point, a top root through its first
        // point, and First throws if there are none.
        IConnectionPoint startPoint = root.Parent == null
            ? root.ConnectionPoints.First()
            : root.Parent.ConnectionPoint;
        // A childless root is the whole line, entered and left through the same point kind.
        if (root.Children.IsEmpty())
        {
            return new List<DirectedConnectionTreeItem> { new(root, startPoint.Kind, startPoint.Kind) };
        }

        foreach ((IConnectionPoint rootConnectionPoint, TreeItemPointPair childPointPair) in root.Children)
        {
            // The selector filters only the root's direct children; if it rejects all of them, the
            // result is empty.
            if (rootChildrenSelector == null || rootChildrenSelector(childPointPair.TreeItem.InstanceId))
            {
                // The stored length already includes the pass through the root from its start
                // point to this child's point.
                stack.Push(new MainLineSegment(
                    ImmutableArray.Create(new DirectedConnectionTreeItem(root, startPoint.Kind, rootConnectionPoint.Kind)),
                    childPointPair,
                    GetLength(root, startPoint, rootConnectionPoint)));
            }
        }

        while (stack.Any())
        {
            MainLineSegment segment = stack.Pop();
            TreeItemPointPair childPointPair = segment.ChildPointPair;
            IReadOnlyDictionary<IConnectionPoint, TreeItemPointPair> childsConnectionPoints =
                childPointPair.TreeItem.Children;

            // All is true for an empty dictionary, so leaves end here. Items whose children all
            // hang on surface incut points end here too, yet their children are still pushed
            // below.
            if (childsConnectionPoints.All(item => item.Key.Kind.IsSurfaceIncut))
            {
                foreach (IConnectionPoint connectionPoint in childPointPair.TreeItem.ConnectionPoints)
                {
                    Distance gap = Distance.Zero;
                    // The entry point itself gives a zero gap; a surface incut exit also adds
                    // nothing.
                    if (connectionPoint.Kind != childPointPair.ConnectionPoint.Kind)
                    {
                        if (connectionPoint.Kind.IsSurfaceIncut != true)
                        {
                            gap = GetLength(
                                childPointPair.TreeItem,
                                childPointPair.ConnectionPoint,
                                connectionPoint);
                        }
                    }

                    // Example: segment length 5, best 4, gap 2 gives 7 >= 4, so the path and best
                    // become 7; a later gap of 1 gives 6 and is ignored.
                    if ((segment.Length + gap).GreaterThanOrEqual(distance, Distance.Epsilon))
                    {
                        DirectedConnectionTreeItem directedItem =
                            new(childPointPair.TreeItem, childPointPair.ConnectionPoint.Kind, connectionPoint.Kind);
                        directedItems = segment.DirectedItems.Add(directedItem);
                        distance = segment.Length + gap;
                    }
                }
            }

            foreach ((IConnectionPoint childConnectionPoint, TreeItemPointPair nextItemPointPair) in
                     childsConnectionPoints)
            {
                // The child's length adds the pass from this item's entry point to the point where
                // the child attaches.
                Distance childsDistance =
                    segment.Length + GetLength(
                        childPointPair.TreeItem,
                        childPointPair.ConnectionPoint,
                        childConnectionPoint);
                DirectedConnectionTreeItem childsDirectedItem =
                    new(childPointPair.TreeItem, childPointPair.ConnectionPoint.Kind, childConnectionPoint.Kind);
                // Add returns a new array, so sibling segments never share a path.
                ImmutableArray<DirectedConnectionTreeItem> directedChildTubes = segment.DirectedItems.Add(childsDirectedItem);
                stack.Push(new MainLineSegment(directedChildTubes, nextItemPointPair, childsDistance));
            }
        }

        return directedItems;
    }

    private Distance GetLength(IConnectionTreeItem item, IConnectionPoint startPoint, IConnectionPoint endPoint)
    {
        // If either point has no tag, the provider cannot be asked, so the straight distance is
        // used.
        if (!startPoint.Kind.TryGetTag(out ConnectionPointTag startTag)
            || !endPoint.Kind.TryGetTag(out ConnectionPointTag endTag))
        {
            return GetLinearLengthThroughSurfaceIncut(startPoint, endPoint);
        }

        if (!_equipmentLengthsProvider.TryGetLength(
                item.FamilyFacade,
                startTag,
                endTag,
                out Distance length))
        {
            // A tag pair unknown to the provider counts as zero length.
            return Distance.Zero;
        }

        return length;
    }

    private static Distance GetLinearLengthThroughSurfaceIncut(IConnectionPoint startPoint, IConnectionPoint endPoint)
    {
        var first = startPoint.Position;
        var last = endPoint.Position;
        return first.DistanceTo(last);
    }
}
