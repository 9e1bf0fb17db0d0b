using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// No fixation: points stay where the user gives them.
/// </summary>
internal sealed class FreePointFixation : PointFixationBase
{
    public override PointFixationType FixationType => PointFixationType.Free;

    public override Position3D Fix(Position3D position) => position;

    public override void UpdateValue(in Position3D endTracePoint, in Position3D basePoint)
    {
        // Nothing is fixed, so nothing follows the routed segment.
    }

    public override void RebaseValue(in Position3D oldBasePoint, in Position3D newBasePoint)
    {
        // Nothing is fixed, so nothing moves with the base point.
    }
}
