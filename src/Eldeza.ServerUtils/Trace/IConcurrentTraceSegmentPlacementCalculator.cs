using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Calculates where a straight trace segment goes on its axis and how it is rolled about its centre axis, from the
/// connection it starts at. Written from its committed call logger and callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentTraceSegmentPlacementCalculator
{
    /// <summary>
    /// The segment's placement on <paramref name="traceAxis"/> after <paramref name="startConnection"/> (its fitting
    /// moves the start and sets the roll); true with a null placement when the fitting takes the whole segment, false
    /// when the moved axis has no length left.
    /// </summary>
    bool TryCalculatePlacement(TraceGeometry productGeometry, TraceAxisPlacement traceAxis, TraceSegmentConnection? startConnection,
        out TraceSegmentPlacement? placement);

    /// <summary>
    /// The roll that fits the trace's end at <paramref name="traceAxis"/>' end to the victim connection (through the
    /// fitting when one is given).
    /// </summary>
    TraceCenterAxisRoll GetEndpointRoll(TraceGeometry traceGeometry, TraceAxisPlacement traceAxis, JointElementPlacement? jointElement,
        ConnectionForJointElement victimConnection);
}
