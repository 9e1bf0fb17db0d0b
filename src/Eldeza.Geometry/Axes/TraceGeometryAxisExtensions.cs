using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// A trace's axis against its connection points and against a structure's axis.
/// </summary>
public static class TraceGeometryAxisExtensions
{
    /// <summary>
    /// The trace's axis runs through the middle of its profile: each connection point stands on its end of the axis.
    /// </summary>
    public static bool HasMiddleCenterAxis(this TraceGeometry traceGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        return traceGeometry.BeginAxis.Equals(traceGeometry.BeginConnectionPoint.Position, Meter.Epsilon)
            && traceGeometry.EndAxis.Equals(traceGeometry.EndConnectionPoint.Position, Meter.Epsilon);
    }

    /// <summary>
    /// The trace shifted, without turning, across <paramref name="axisDirection"/> so that its axis lies on the
    /// structure's axis through <paramref name="axisPosition"/>; its place along that axis stays.
    /// </summary>
    public static TraceGeometry RelocateByAxisPosition(this TraceGeometry traceGeometry, in Position3D axisPosition, Vector3 axisDirection)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        var meter = ValueObjectsAccess.Meter;
        var begin = traceGeometry.BeginAxis;
        var offset = new Vector3(meter.ValueInMeter(axisPosition.X) - meter.ValueInMeter(begin.X),
            meter.ValueInMeter(axisPosition.Y) - meter.ValueInMeter(begin.Y), meter.ValueInMeter(axisPosition.Z) - meter.ValueInMeter(begin.Z));
        var direction = axisDirection.Normalize();
        var along = offset.DotProduct(direction);
        var across = new Vector3(offset.X - along * direction.X, offset.Y - along * direction.Y, offset.Z - along * direction.Z);
        var shift = new TransformationMatrix(new Position3D(meter.FromMeter(across.X), meter.FromMeter(across.Y), meter.FromMeter(across.Z)),
            Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        return new TraceGeometry(shift.Transform(traceGeometry.BeginAxis), shift.Transform(traceGeometry.EndAxis),
            traceGeometry.BeginConnectionPoint.Transform(shift), traceGeometry.EndConnectionPoint.Transform(shift),
            traceGeometry.SurfaceWidth, traceGeometry.SurfaceHeight);
    }
}
