/*
 * Compares connection points by geometry, deferring equality to GeometryEquals. The hash combines
 * the profile, the alignment slot count, and height and width sorted and rounded to multiples of
 * Length.Epsilon.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed class ConnectionPointGeometryEqualityComparer : IEqualityComparer<IConnectionPoint>
{
    public static readonly ConnectionPointGeometryEqualityComparer Instance = new ConnectionPointGeometryEqualityComparer();

    public bool Equals(IConnectionPoint x, IConnectionPoint y)
    {
        // Two nulls are equal, and null against non-null is unequal.
        if (ReferenceEquals(x, y)) return true;
        if (x is null) return false;
        if (y is null) return false;

        return x.GeometryEquals(y);
    }

    public int GetHashCode(IConnectionPoint obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        // Sorting height and width makes a 2×3 point and a 3×2 point hash alike.
        var (lesser, greater) = (Min: Length.Min(obj.Height, obj.Width), Max: Length.Max(obj.Height, obj.Width));
        return HashCode.Combine(obj.Profile, obj.GetActualAlignmentSlotsCount(), Quantize(lesser), Quantize(greater));
    }

    /// <summary>
    /// Divides the length in meters by Length.Epsilon and rounds to the nearest integer.
    /// </summary>
    private static long Quantize(Length length)
        => (long)Math.Round(length.Meter / Length.Epsilon);
}
