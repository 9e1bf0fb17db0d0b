using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Comparer for <see cref="Speed"/> value object withing margin of error specified in <see cref="Speed.Epsilon"/>.
/// </summary>
public sealed class SpeedComparer : IComparer<Speed>
{
    /// <inheritdoc />
    public int Compare(Speed x, Speed y)
    {
        // Differences within Speed.Epsilon return 0, so close speeds sort as equal.
        if (x.GreaterThan(y, Speed.Epsilon))
        {
            return 1;
        }

        if (x.LessThan(y, Speed.Epsilon))
        {
            return -1;
        }

        return 0;
    }
}
