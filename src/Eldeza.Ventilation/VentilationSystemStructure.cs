/*
 * Gives VentilationSystemStructure structural equality, comparing the connection tree and the
 * nested area dictionaries by content instead of relying on the record's default member equality.
 * Equals checks the tree first, in the order bad roots, system breaks, good roots, and then the
 * areas, returning false at the first mismatch. Trees are compared without recursion: root pairs
 * go onto a stack, and AreSubtreesEqual pops each pair, compares it and pushes its child pairs
 * until the stack is empty. GetHashCode combines only the good-root, bad-root and area counts,
 * which stays consistent with Equals because every count is checked for equality along the way.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation;

/// <summary>
/// Представляет структуру системы вентиляции.
/// </summary>
/// <param name="TreeStructure">Структура дерева соединений.</param>
/// <param name="Areas">Коллекция площадей продуктов.</param>
public sealed record VentilationSystemStructure(
    ConnectionTreeStructure TreeStructure,
    IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> Areas)
{
    /// <inheritdoc/>
    public bool Equals(VentilationSystemStructure? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        if (!AreTreeStructuresEqual(TreeStructure, other.TreeStructure)) return false;
        if (!AreAreasEqual(Areas, other.Areas)) return false;

        return true;

    }

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(TreeStructure.GoodRoots.Count, TreeStructure.BadRoots.Count, Areas.Count);
    /// <summary>
    /// Both structures are shared by reference in the common case, so the shortcut avoids walking
    /// the whole tree.
    /// </summary>
    private static bool AreTreeStructuresEqual(ConnectionTreeStructure left, ConnectionTreeStructure right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (!AreBadRootsEqual(left.BadRoots, right.BadRoots)) return false;
        if (!AreSystemBreaksEqual(left.SystemBreaks, right.SystemBreaks)) return false;
        if (!AreGoodRootsEqual(left.GoodRoots, right.GoodRoots)) return false;

        return true;

    }

    private static bool AreBadRootsEqual(ConstantList<BadRoot> left, ConstantList<BadRoot> right)
    {
        if (left.Count != right.Count)
        {
            return false;
        }

        // Each bad root's transformation, ordinal name and status must match before its subtree
        // pair is queued. All subtrees are then compared in one pass after every root's metadata
        // has matched.
        var leftItems = new Stack<(IConnectionTreeItem LeftItem, IConnectionTreeItem RightItem)>();

        for (var i = 0; i < left.Count; i++)
        {
            var leftBadRoot = left[i];
            var rightBadRoot = right[i];

            if (!leftBadRoot.Transformation.Equals(rightBadRoot.Transformation)
                || !string.Equals(leftBadRoot.Name, rightBadRoot.Name, StringComparison.Ordinal)
                || leftBadRoot.Status != rightBadRoot.Status)
            {
                return false;
            }

            leftItems.Push((leftBadRoot.Item, rightBadRoot.Item));
        }

        return AreSubtreesEqual(leftItems);
    }

    private static bool AreSystemBreaksEqual(Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<SystemBreak> left, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<SystemBreak> right)
    {
        if (left.Count != right.Count)
        {
            return false;
        }

        // Elements are paired in enumeration order, not looked up by membership, so the result
        // depends on both sets yielding their breaks in the same sequence.
        using var rightEnumerator = right.GetEnumerator();
        using var leftEnumerator = left.GetEnumerator();

        while (leftEnumerator.MoveNext())
        {
            var leftBreak = leftEnumerator.Current;

            if (!rightEnumerator.MoveNext() || !leftBreak.Equals(rightEnumerator.Current))
            {
                return false;
            }
        }

        return true;
    }

    private static bool AreGoodRootsEqual(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IConnectionTreeItem> left, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IConnectionTreeItem> right)
    {
        if (left.Count != right.Count)
        {
            return false;
        }

        var leftItems = new Stack<(IConnectionTreeItem LeftItem, IConnectionTreeItem RightItem)>();

        for (var i = 0; i < left.Count; i++)
        {
            // Roots are paired by index, so the same roots in a different order compare unequal.
            leftItems.Push((left[i], right[i]));
        }

        return AreSubtreesEqual(leftItems);
    }

    /// <summary>
    /// The traversal is depth-first because the stack is last-in, first-out. Example: roots A and B
    /// are pushed, B is popped, its child C is pushed, and C is compared before A. An empty stack
    /// means every pair matched.
    /// </summary>
    private static bool AreSubtreesEqual(Stack<(IConnectionTreeItem LeftItem, IConnectionTreeItem RightItem)> items)
    {
        while (items.TryPop(out var leftRightItemPair))
        {
            if (!AreItemsEqual(leftRightItemPair.LeftItem, leftRightItemPair.RightItem))
            {
                return false;
            }

            // This enumerator walks the right item's children in step with the left item's
            // foreach. AreItemsEqual has already confirmed equal child counts, and children are
            // matched by position.
            using var leftPointEnumerator = leftRightItemPair.RightItem.Children.GetEnumerator();

            foreach (var (leftPoint, formerLeftPointChildItem) in leftRightItemPair.LeftItem.Children)
            {
                if (!leftPointEnumerator.MoveNext())
                {
                    return false;
                }

                var (rightPoint, formerRightPointChildItem) = leftPointEnumerator.Current;

                // Both ends of each link must match: the parent's point where the child attaches
                // and the child's own connection point.
                if (!ArePointsEqual(leftPoint, rightPoint)
                    || !ArePointsEqual(formerLeftPointChildItem.ConnectionPoint, formerRightPointChildItem.ConnectionPoint))
                {
                    return false;
                }

                items.Push((formerLeftPointChildItem.TreeItem, formerRightPointChildItem.TreeItem));
            }
        }

        return true;
    }

    private static bool AreItemsEqual(IConnectionTreeItem left, IConnectionTreeItem right)
    {
        // FamilyFacade is compared by reference, so equal but distinct facade objects make the
        // items unequal. The instance ID uses value equality.
        if (!left.InstanceId.Equals(right.InstanceId)
            || !ReferenceEquals(left.FamilyFacade, right.FamilyFacade)
            || left.ConnectionPoints.Count != right.ConnectionPoints.Count
            || left.Children.Count != right.Children.Count)
        {
            return false;
        }

        // Connection points are compared pairwise by index, after the counts have been checked
        // above.
        for (var i = 0; i < left.ConnectionPoints.Count; i++)
        {
            if (!ArePointsEqual(left.ConnectionPoints[i], right.ConnectionPoints[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only kind and position take part in point equality, and any other point data is ignored.
    /// </summary>
    private static bool ArePointsEqual(IConnectionPoint left, IConnectionPoint right)
    {
        if (!left.Kind.Equals(right.Kind)) return false;
        if (!left.Position.Equals(right.Position)) return false;

        return true;
    }

    private static bool AreAreasEqual(IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> left, IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> right)
    {
        // The outer level is keyed by product instance and the inner level by connection point
        // tag. The inner delegate compares areas with Area.Equals.
        return AreDictionariesEqual(
            left,
            right,
            (leftPointAreas, rightPointAreas) => AreDictionariesEqual(
                leftPointAreas,
                rightPointAreas,
                (leftArea, rightArea) => leftArea.Equals(rightArea)));
    }

    /// <summary>
    /// Сравнивает два словаря на равенство.
    /// </summary>
    /// <typeparam name="TKey">Тип ключа.</typeparam>
    /// <typeparam name="TValue">Тип значения.</typeparam>
    /// <param name="left">Первый словарь.</param>
    /// <param name="right">Второй словарь.</param>
    /// <param name="areValuesEqual">Делегат сравнения значений на равенство.</param>
    /// <returns>Значение, определяющее, равны ли словари <paramref name="left"/> и <paramref name="right"/>.</returns>
    private static bool AreDictionariesEqual<TKey, TValue>(
        IReadOnlyDictionary<TKey, TValue> left,
        IReadOnlyDictionary<TKey, TValue> right,
        Func<TValue, TValue, bool> areValuesEqual)
    {
        // This also short-circuits when both sides share the same inner dictionary instance.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left.Count != right.Count)
        {
            return false;
        }

        // With equal counts, finding every left key in the right dictionary means the key sets are
        // identical. Values are then compared with the supplied delegate, and any key missing on
        // the right returns false.
        foreach (var (key, leftValue) in left)
        {
            if (!right.TryGetValue(key, out var rightValue) || !areValuesEqual(leftValue, rightValue))
            {
                return false;
            }
        }

        return true;
    }
}
