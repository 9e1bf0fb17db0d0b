using Eldeza.CadPlatform;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig;

/// <summary>
/// Picks, for the cursor's point while a segment is dragged, the joint element to route through and the
/// segment's start and end. Written from <see cref="CallLoggerForJointElementForJigSelector"/> and the
/// jig; no file of the first commit holds it.
/// </summary>
internal interface IJointElementForJigSelector
{
    /// <summary>
    /// False when no segment can be routed to the point.
    /// </summary>
    bool SelectJointElementsAndPositions(
        CadEnvironment cadEnvironment,
        in Position3D currentPoint,
        bool isNotMouseInput,
        out bool drawAxis,
        out JointElementForJig acquiredJointElement,
        out IReadOnlyList<JointElementForJig> jointElementForJigs,
        out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
        out Position3D acquiredCurrentPoint,
        out Position3D acquiredStartPositionCandidate,
        out Position3D acquiredEndPositionCandidate);
}
