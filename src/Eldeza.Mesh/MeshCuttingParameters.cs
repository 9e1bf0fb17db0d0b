/*
 * Describes a cut by its direction, its starting offset along that direction and its length.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed record MeshCuttingParameters(Vector3 CutDirection, Meter CutStart, Distance CutLength)
{
    public static readonly MeshCuttingParameters Zero = new(Vector3.Zero, Meter.Zero, Distance.Zero);

    /// <summary>
    /// True for a zero direction or a near-zero length, as with Zero.
    /// </summary>
    public bool IsTrivial()
    {
        return CutDirection.IsZero() || CutLength.Equals(Distance.Zero, Distance.Epsilon);
    }
}
