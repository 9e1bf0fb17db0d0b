using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// The other half of <see cref="ConcurrentTraceSegmentPlacementCalculator"/>, written from its caller; no file of the
/// first commit holds it.
/// </summary>
internal sealed partial class ConcurrentTraceSegmentPlacementCalculator
{
    /// <summary>
    /// The requested axis start, moved by the fitting's offset for the trace when the segment starts at a fitting (the
    /// offset that joins the trace's start to the fitting's outlet).
    /// </summary>
    private static Position3D GetAxisPoint(Position3D requestedStart, JointElementPlacement? startJointElement) =>
        startJointElement is { } jointElement ? requestedStart + jointElement.OffsetForTrace : requestedStart;
}
