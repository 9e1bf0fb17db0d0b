using System.Collections;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry;

/// <summary>
/// Provides a comparer that determines whether two 3D positions match on their X, Y, and Z coordinates within a
/// specified epsilon tolerance.
/// </summary>
/// <remarks>This comparer is intended for scenarios where positions are considered equal if their coordinates
/// differ by less than the predefined epsilon value. It does not define an ordering and is not suitable for sorting.
/// All comparisons use the epsilon from <see cref="Meter.Epsilon"/>, providing consistent behavior for
/// approximate equality checks.</remarks>
#pragma warning disable CA1307
public sealed class Position3DComparer : IComparer
{
    #region IComparer Impl

    /// <summary>
    /// Compares two objects for approximate positional equality.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>
    /// Zero if both objects are <see cref="Position3D"/> instances whose coordinates are equal within the epsilon;
    /// otherwise one.
    /// </returns>
    public int Compare(object? left, object? right)
    {
        // Anything that is not a Position3D, null included, yields one, so such values never
        // compare as equal.
        if(left is not Position3D leftPosition || right is not Position3D rightPosition) return 1;

        // Each axis is compared separately within the epsilon, so the result is not transitive and
        // only zero or one is returned; it cannot order positions.
        return leftPosition.X.Equals(rightPosition.X, Meter.Epsilon)
               && leftPosition.Y.Equals(rightPosition.Y, Meter.Epsilon)
               && leftPosition.Z.Equals(rightPosition.Z, Meter.Epsilon)
            ? 0
            : 1;
    }

    #endregion
}
