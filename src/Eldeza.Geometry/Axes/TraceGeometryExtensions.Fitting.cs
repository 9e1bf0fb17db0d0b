using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// The other half of <see cref="TraceGeometryExtensions"/>: the fitting both of its overloads hand on to, and the
/// centre axis direction the trace roll works about. Written from the callers (Eldeza.ServerUtils's placement calculator and roll,
/// Eldeza.Editor.Pipe.Reactors's closing segment connector); no file of the first commit holds it.
/// </summary>
public static partial class TraceGeometryExtensions
{
    /// <summary>
    /// The direction of the trace's centre (longitudinal) axis, from its begin connection point towards its end one:
    /// the reverse of the begin connection point's direction, which points out of the trace.
    /// </summary>
    public static Vector3 GetCenterAxisDirection(this TraceGeometry traceGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        return (-traceGeometry.BeginConnectionPoint.Direction).Normalize();
    }

    /// <summary>
    /// The product geometry turned so that its centre axis runs along the axis from <paramref name="beginAxis"/> to
    /// <paramref name="endAxis"/>, moved so that its axis of <paramref name="traceAxisKind"/> starts at
    /// <paramref name="beginAxis"/> (its centre at <paramref name="startTraceCenterPosition"/> when one is given; a
    /// by-structure axis without one is the centre axis), and stretched to the axis' length.
    /// </summary>
    public static TraceGeometry FitToAxis(this TraceGeometry productGeometry, Position3D beginAxis, Position3D endAxis,
        TraceAxisKind traceAxisKind, Position3D? startTraceCenterPosition)
    {
        Guard.ThrowIf.Argument.IsNull(productGeometry);

        var meter = ValueObjectsAccess.Meter;
        var axis = new Vector3(meter.ValueInMeter(endAxis.X) - meter.ValueInMeter(beginAxis.X),
            meter.ValueInMeter(endAxis.Y) - meter.ValueInMeter(beginAxis.Y),
            meter.ValueInMeter(endAxis.Z) - meter.ValueInMeter(beginAxis.Z));
        var axisLength = axis.Length();
        var direction = axisLength > 0 ? axis.Normalize() : productGeometry.GetCenterAxisDirection();

        var turnedBegin = Turn(productGeometry.BeginConnectionPoint, productGeometry.GetCenterAxisDirection(), direction);
        var turnedEnd = Turn(productGeometry.EndConnectionPoint, productGeometry.GetCenterAxisDirection(), direction);

        var beginCenter = startTraceCenterPosition ?? Shift(beginAxis, turnedBegin.Position, GetAxisPosition(turnedBegin, traceAxisKind));
        var endCenter = Offset(beginCenter, direction, axisLength);

        return new TraceGeometry(beginAxis, endAxis, turnedBegin.ChangeTranslation(beginCenter),
            turnedEnd.ChangeTranslation(endCenter), productGeometry.SurfaceWidth, productGeometry.SurfaceHeight);
    }

    /// <summary>
    /// The connection point's axes turned by the least rotation that brings <paramref name="from"/> onto
    /// <paramref name="to"/> (half a turn about its own Y axis when they are opposite); its origin stays.
    /// </summary>
    private static ConnectionPointParameters Turn(in ConnectionPointParameters connectionPoint, in Vector3 from, in Vector3 to)
    {
        var rotationAxis = from.CrossProduct(to);
        if (!rotationAxis.IsZero())
        {
            return new ConnectionPointParameters(connectionPoint.Matrix.RotateCoordinateSystem(rotationAxis, -from.AngleTo(to)),
                connectionPoint.Profile, connectionPoint.Width, connectionPoint.Height, connectionPoint.AlignmentSlotCount);
        }

        return from.DotProduct(to) < 0 ? connectionPoint.RevertZDirectionAroundY() : connectionPoint;
    }

    private static Position3D GetAxisPosition(in ConnectionPointParameters connectionPoint, TraceAxisKind traceAxisKind) =>
        traceAxisKind == TraceAxisKind.ByStructureAxis ? connectionPoint.Position : connectionPoint.GetTraceAxisPosition(traceAxisKind);

    /// <summary>
    /// <paramref name="position"/> moved by the offset from <paramref name="from"/> to <paramref name="to"/> reversed:
    /// the centre that lies from the axis point as the connection point's centre lies from its axis point.
    /// </summary>
    private static Position3D Shift(Position3D position, Position3D to, Position3D from) =>
        new(position.X + (to.X - from.X), position.Y + (to.Y - from.Y), position.Z + (to.Z - from.Z));

    private static Position3D Offset(Position3D position, in Vector3 direction, double lengthInMeter)
    {
        var meter = ValueObjectsAccess.Meter;
        return new Position3D(position.X + meter.FromMeter(direction.X * lengthInMeter),
            position.Y + meter.FromMeter(direction.Y * lengthInMeter), position.Z + meter.FromMeter(direction.Z * lengthInMeter));
    }
}
