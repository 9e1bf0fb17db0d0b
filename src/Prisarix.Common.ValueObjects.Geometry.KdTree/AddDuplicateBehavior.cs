namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// What <see cref="KdTree{T}.Add"/> does with a value added at a position the tree already holds.
/// </summary>
public enum AddDuplicateBehavior
{
    /// <summary>
    /// The value at that position is replaced by the added one.
    /// </summary>
    Update,
}
