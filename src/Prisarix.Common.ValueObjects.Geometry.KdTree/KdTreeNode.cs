using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// A value of a <see cref="KdTree{T}"/> at its position; the node splits space on one coordinate
/// (0 = X, 1 = Y, 2 = Z) between its two subtrees.
/// </summary>
public sealed class KdTreeNode<T>
{
    internal KdTreeNode(in Position3D position, T value, int splitAxis)
    {
        Position = position;
        Value = value;
        SplitAxis = splitAxis;
    }

    public Position3D Position { get; }

    public T Value { get; internal set; }

    internal int SplitAxis { get; }

    /// <summary>
    /// Nodes whose coordinate on <see cref="SplitAxis"/> is below this node's.
    /// </summary>
    internal KdTreeNode<T>? Left { get; set; }

    /// <summary>
    /// Nodes whose coordinate on <see cref="SplitAxis"/> is at or above this node's.
    /// </summary>
    internal KdTreeNode<T>? Right { get; set; }
}
