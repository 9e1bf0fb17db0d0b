using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// The point fixations of one routing session and the base point they are measured from. Written from
/// its callers (Eldeza.CadManualTraceRouting.Commands's routing view model); no file of the first commit holds it.
/// </summary>
public interface IConcurrentPointFixationManager
{
    /// <summary>
    /// The fixations offered, <see cref="PointFixationType.Free"/> first.
    /// </summary>
    IReadOnlyList<IPointFixation> PointFixations { get; }

    /// <summary>
    /// Takes the fixations' values from the end of the segment just routed.
    /// </summary>
    void UpdateValues(in Position3D endTracePoint);

    void UpdateBasePoint(in Position3D basePoint);

    /// <summary>
    /// Moves the base point and changes the values so that the points they fix stay where they are.
    /// </summary>
    void ChangeBasePointKeepingFixedPositions(in Position3D basePoint);
}
