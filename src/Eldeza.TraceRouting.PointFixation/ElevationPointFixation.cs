using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// Keeps points at <see cref="PointFixationBase.Value"/> above the base point: the start point is moved to
/// that height and segments stay horizontal.
/// </summary>
internal sealed class ElevationPointFixation : PointFixationBase
{
    /// <summary>
    /// How far from horizontal a normalized direction may be and still count as horizontal.
    /// </summary>
    private const double VerticalEpsilon = 1e-6;

    private Position3D _basePoint;

    public override PointFixationType FixationType => PointFixationType.Elevation;

    public Position3D BasePoint
    {
        get => _basePoint;
        set => _basePoint = value;
    }

    public override Position3D Fix(Position3D position) => new(position.X, position.Y, _basePoint.Z + Value);

    public override bool TryFix(ref Vector3 angleDirection, ref SpaceVector currentVector, bool isNotMouseInput,
        Distance requestedTraceLength, ref SpaceVector projection)
    {
        // A direction that climbs or falls would leave the fixed height.
        if (Math.Abs(angleDirection.DotProduct(Vector3.ZAxis)) > VerticalEpsilon)
        {
            return false;
        }

        currentVector = new SpaceVector(currentVector.X, currentVector.Y, Meter.Zero);
        return base.TryFix(ref angleDirection, ref currentVector, isNotMouseInput, requestedTraceLength, ref projection);
    }

    public override void UpdateValue(in Position3D endTracePoint, in Position3D basePoint)
    {
        Value = endTracePoint.Z - basePoint.Z;
    }

    public override void RebaseValue(in Position3D oldBasePoint, in Position3D newBasePoint)
    {
        Value = Value + (oldBasePoint.Z - newBasePoint.Z);
    }
}
