using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// A three-dimensional k-d tree of values by position: the nearest value to a point, or the nearest
/// within a distance of it.
/// </summary>
public sealed class KdTree<T>
{
    private readonly AddDuplicateBehavior _addDuplicateBehavior;
    private KdTreeNode<T>? _root;

    public KdTree(AddDuplicateBehavior addDuplicateBehavior)
    {
        _addDuplicateBehavior = addDuplicateBehavior;
    }

    /// <summary>
    /// Adds the value at the position; a value already at that very position is dealt with as the
    /// tree's <see cref="AddDuplicateBehavior"/> says.
    /// </summary>
    public void Add(in Position3D position, T value)
    {
        if (_root is null)
        {
            _root = new KdTreeNode<T>(position, value, 0);
            return;
        }

        var node = _root;
        while (true)
        {
            if (node.Position.Equals(position))
            {
                if (_addDuplicateBehavior == AddDuplicateBehavior.Update)
                {
                    node.Value = value;
                }
                return;
            }

            var right = Coordinate(position, node.SplitAxis) >= Coordinate(node.Position, node.SplitAxis);
            var child = right ? node.Right : node.Left;
            if (child is null)
            {
                child = new KdTreeNode<T>(position, value, (node.SplitAxis + 1) % 3);
                if (right)
                {
                    node.Right = child;
                }
                else
                {
                    node.Left = child;
                }
                return;
            }
            node = child;
        }
    }

    /// <summary>
    /// The node nearest the position, however far; false only when the tree is empty.
    /// </summary>
    public bool TryGetNearestNeighbour(in Position3D position, [MaybeNullWhen(false)] out KdTreeNode<T> node)
    {
        return TryGetNearest(position, double.PositiveInfinity, out node);
    }

    /// <summary>
    /// The node nearest the position at no more than the distance from it; false when there is none.
    /// </summary>
    public bool TryGetNearestNeighbour(in Position3D position, Meter distance, [MaybeNullWhen(false)] out KdTreeNode<T> node)
    {
        var maxDistance = distance.ValueInMeter();
        return TryGetNearest(position, maxDistance * maxDistance, out node);
    }

    private bool TryGetNearest(in Position3D position, double maxDistanceSquared, [MaybeNullWhen(false)] out KdTreeNode<T> node)
    {
        node = null;
        var nearestDistanceSquared = maxDistanceSquared;
        Search(_root, position, ref node, ref nearestDistanceSquared);
        return node is not null;
    }

    private static void Search(KdTreeNode<T>? node, in Position3D position, ref KdTreeNode<T>? nearest, ref double nearestDistanceSquared)
    {
        if (node is null)
        {
            return;
        }

        var distanceSquared = DistanceSquared(node.Position, position);
        if (distanceSquared <= nearestDistanceSquared)
        {
            nearest = node;
            nearestDistanceSquared = distanceSquared;
        }

        // The side the position lies on is searched first; the other only when the splitting plane
        // is nearer than the nearest node found so far.
        var offset = Coordinate(position, node.SplitAxis) - Coordinate(node.Position, node.SplitAxis);
        Search(offset >= 0 ? node.Right : node.Left, position, ref nearest, ref nearestDistanceSquared);
        if (offset * offset <= nearestDistanceSquared)
        {
            Search(offset >= 0 ? node.Left : node.Right, position, ref nearest, ref nearestDistanceSquared);
        }
    }

    private static double DistanceSquared(in Position3D first, in Position3D second)
    {
        var dx = (first.X - second.X).ValueInMeter();
        var dy = (first.Y - second.Y).ValueInMeter();
        var dz = (first.Z - second.Z).ValueInMeter();
        return dx * dx + dy * dy + dz * dz;
    }

    private static double Coordinate(in Position3D position, int axis) => axis switch
    {
        0 => position.X.ValueInMeter(),
        1 => position.Y.ValueInMeter(),
        _ => position.Z.ValueInMeter(),
    };
}
