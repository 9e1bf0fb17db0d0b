/*
 * Keeps each value's plane box in a dictionary keyed by the value and visits every entry on each
 * query, comparing boxes edge to edge with no tolerance.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A spatial index of values by their plane bounding boxes: a query visits every value whose box
/// meets the query box.
/// </summary>
public sealed class Bvh2D<T> where T : notnull
{
    private readonly Dictionary<T, BoundingBox2D> _boxes = new();

    public void AddOrUpdate(T value, BoundingBox2D boundingBox) => _boxes[value] = boundingBox;

    public bool Remove(T value) => _boxes.Remove(value);

    /// <summary>
    /// On a miss the ref argument keeps whatever the caller passed in.
    /// </summary>
    public bool TryGetBoundingBox(T value, ref BoundingBox2D boundingBox)
    {
        if (!_boxes.TryGetValue(value, out var box))
        {
            return false;
        }

        boundingBox = box;
        return true;
    }

    public void Traverse<TContext>(in BoundingBox2D boundingBox, Action<T, TContext> action, TContext context)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        foreach (var (value, box) in _boxes)
        {
            // If either box is none, the pair is skipped; touching counts as meeting: X ranges
            // 0..1 and 1..3 meet since 1 <= 1.
            if (!box.IsNone() && !boundingBox.IsNone() &&
                box.Min.X <= boundingBox.Max.X && boundingBox.Min.X <= box.Max.X &&
                box.Min.Y <= boundingBox.Max.Y && boundingBox.Min.Y <= box.Max.Y)
            {
                action(value, context);
            }
        }
    }
}
