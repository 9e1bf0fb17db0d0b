using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed partial class FuzzyPosition3DEqualityComparer
{
    /// <summary>
    /// Two positions are equal when the squared distance between them is at most epsilon squared.
    /// </summary>
    public bool Equals(Position3D left, Position3D right)
    {
        var dx = left.X - right.X;
        var dy = left.Y - right.Y;
        var dz = left.Z - right.Z;
        SquareMeter squaredDistance = dx * dx + dy * dy + dz * dz;

        return !(squaredDistance > _squaredEpsilon);
    }
}
