/*
 * Compares 3D positions within a distance tolerance, which is kept squared.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed partial class FuzzyPosition3DEqualityComparer : IEqualityComparer<Position3D>
{
    private readonly SquareMeter _squaredEpsilon;

    public FuzzyPosition3DEqualityComparer(Distance epsilon)
    {
        _squaredEpsilon = epsilon * epsilon;
    }

    /// <summary>
    /// A constant hash keeps positions that match within tolerance in one bucket.
    /// </summary>
    public int GetHashCode(Position3D obj)
    {
        return 0;
    }
}
