using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// One way of fixing the points of a manually routed trace. Written from its callers (Eldeza.CadManualTraceRouting.Commands's routing view
/// model, jig selector, command and state restorer); no file of the first commit holds it.
/// </summary>
public interface IPointFixation
{
    PointFixationType FixationType { get; }

    /// <summary>
    /// The fixed value, in the fixation's own sense (for <see cref="PointFixationType.Elevation"/>, the
    /// height above the base point).
    /// </summary>
    Meter Value { get; set; }

    /// <summary>
    /// The given point, fixed.
    /// </summary>
    Position3D Fix(Position3D position);

    /// <summary>
    /// Fixes the next segment: <paramref name="projection"/> becomes the segment's vector along
    /// <paramref name="angleDirection"/> (normalized) for the cursor's <paramref name="currentVector"/>
    /// from the start, or, for input not given by the mouse, of <paramref name="requestedTraceLength"/>.
    /// False when no segment along that direction satisfies the fixation.
    /// </summary>
    bool TryFix(ref Vector3 angleDirection, ref SpaceVector currentVector, bool isNotMouseInput, Distance requestedTraceLength, ref SpaceVector projection);
}
