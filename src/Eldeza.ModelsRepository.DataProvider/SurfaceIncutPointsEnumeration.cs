using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The points' enumeration and comparison.
/// </summary>
public sealed partial class SurfaceIncutPoints
{
    /// <summary>
    /// Equal when both hold the same points in the same order.
    /// </summary>
    public bool Equals(SurfaceIncutPoints? other)
    {
        return other is not null && (ReferenceEquals(this, other) || _points.SequenceEqual(other._points));
    }

    /// <summary>
    /// The number of points.
    /// </summary>
    public int Count => _points.Count;

    /// <summary>
    /// Enumerates the points in their order.
    /// </summary>
    public ConstantList<IncutPoint>.Enumerator GetEnumerator() => _points.GetEnumerator();

    IEnumerator<IncutPoint> IEnumerable<IncutPoint>.GetEnumerator() => GetEnumerator();
}
