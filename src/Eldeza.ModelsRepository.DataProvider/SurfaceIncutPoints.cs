/*
 * Holds the points of an incut as a ConstantList and exposes them as a list or as an enumeration.
 * The equality operators route through object.Equals to the overrides, and Empty is one shared
 * instance over an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents points of a incut in wall, slab or ceiling.
/// </summary>
public sealed partial class SurfaceIncutPoints : IEquatable<SurfaceIncutPoints>, IEnumerable<IncutPoint>
{
    private readonly ConstantList<IncutPoint> _points;

    public SurfaceIncutPoints(ConstantList<IncutPoint> points)
    {
        // A default ConstantList fails IsValid and is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
        _points = points;
    }

    public ConstantList<IncutPoint> AsPointsList() => _points;

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is SurfaceIncutPoints other && Equals(other); 
    }

    public override int GetHashCode()
    {
        int hashCode = 0;
        foreach (var item in _points)
        {
            // Folds each point in order starting from 0, so an empty list hashes to 0 and
            // reordered points usually hash differently.
            hashCode = HashCode.Combine(hashCode, item);
        }
        return hashCode;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public static readonly SurfaceIncutPoints Empty = new (ConstantList<IncutPoint>.Empty);

    /// <summary>
    /// The static object.Equals treats two nulls as equal and a single null as unequal before
    /// calling the Equals override.
    /// </summary>
    public static bool operator ==(SurfaceIncutPoints? left, SurfaceIncutPoints? right) => Equals(left, right);
    public static bool operator !=(SurfaceIncutPoints? left, SurfaceIncutPoints? right) => !Equals(left, right);
}
