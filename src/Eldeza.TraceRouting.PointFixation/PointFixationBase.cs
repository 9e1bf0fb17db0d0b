using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// What the fixations share: the segment is the cursor's vector projected onto the direction it is routed
/// along, or, for typed input, the requested length along it.
/// </summary>
internal abstract class PointFixationBase : IPointFixation
{
    private readonly object _syncRoot = new();
    private Meter _value;

    public abstract PointFixationType FixationType { get; }

    public Meter Value
    {
        get
        {
            lock (_syncRoot)
                return _value;
        }
        set
        {
            lock (_syncRoot)
                _value = value;
        }
    }

    public abstract Position3D Fix(Position3D position);

    public virtual bool TryFix(ref Vector3 angleDirection, ref SpaceVector currentVector, bool isNotMouseInput,
        Distance requestedTraceLength, ref SpaceVector projection)
    {
        double along = currentVector.X.ValueInMeter() * angleDirection.X
                       + currentVector.Y.ValueInMeter() * angleDirection.Y
                       + currentVector.Z.ValueInMeter() * angleDirection.Z;
        // Typed input gives the length; the cursor still tells which way along the direction it goes.
        if (isNotMouseInput)
        {
            along = along < 0 ? -requestedTraceLength.Meter.ValueInMeter() : requestedTraceLength.Meter.ValueInMeter();
        }

        projection = new SpaceVector(
            new Meter(angleDirection.X * along), new Meter(angleDirection.Y * along), new Meter(angleDirection.Z * along));
        return true;
    }

    /// <summary>
    /// Takes the value from the end of the segment just routed.
    /// </summary>
    public abstract void UpdateValue(in Position3D endTracePoint, in Position3D basePoint);

    /// <summary>
    /// Changes the value so that the point it fixes stays where it is when the base point moves.
    /// </summary>
    public abstract void RebaseValue(in Position3D oldBasePoint, in Position3D newBasePoint);
}
