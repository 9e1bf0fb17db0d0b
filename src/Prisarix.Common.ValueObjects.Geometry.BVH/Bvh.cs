/*
 * Keeps each value's 3D box in a dictionary keyed by the value and answers a box or point query by
 * testing every stored box in turn. The tolerance set at construction widens each stored box on
 * all six sides for that test. A point query is a box query whose min and max are both the point.
 * AddOrUpdate and Remove change boxes between queries.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A spatial index of values by their bounding boxes: a query visits every value whose box, widened
/// by the intersection tolerance, meets the query box or holds the query point.
/// </summary>
public sealed class Bvh<T> where T : notnull
{
    private readonly Dictionary<T, BoundingBox3D> _boxes = new();
    private readonly Meter _intersectionTolerance;

    public Bvh(IEnumerable<BvhValue<T>> values, Meter intersectionTolerance)
    {
        Guard.ThrowIf.Argument.IsNull(values);

        _intersectionTolerance = intersectionTolerance;
        foreach (var (value, boundingBox) in values)
        {
            // Dictionary.Add throws if the same value appears twice in the input, whereas
            // AddOrUpdate overwrites.
            _boxes.Add(value, boundingBox);
        }
    }

    public void AddOrUpdate(T value, BoundingBox3D boundingBox) => _boxes[value] = boundingBox;

    public bool Remove(T value) => _boxes.Remove(value);

    public void Traverse<TContext>(in BoundingBox3D boundingBox, Action<T, TContext> action, TContext context)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        foreach (var (value, box) in _boxes)
        {
            if (Overlaps(box, boundingBox.Min, boundingBox.Max))
            {
                action(value, context);
            }
        }
    }

    public void Traverse<TContext>(in Position3D position, Action<T, TContext> action, TContext context)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        foreach (var (value, box) in _boxes)
        {
            if (Overlaps(box, position, position))
            {
                action(value, context);
            }
        }
    }

    /// <summary>
    /// A box for which IsNone() is true never matches. Example: tolerance 0.01 m, box X from 1 to
    /// 2, point X 2.005: 0.99 &lt;= 2.005 and 2.005 &lt;= 2.01, so X passes.
    /// </summary>
    private bool Overlaps(in BoundingBox3D box, in Position3D min, in Position3D max) =>
        !box.IsNone() &&
        box.Min.X - _intersectionTolerance <= max.X && min.X <= box.Max.X + _intersectionTolerance &&
        box.Min.Y - _intersectionTolerance <= max.Y && min.Y <= box.Max.Y + _intersectionTolerance &&
        box.Min.Z - _intersectionTolerance <= max.Z && min.Z <= box.Max.Z + _intersectionTolerance;
}
