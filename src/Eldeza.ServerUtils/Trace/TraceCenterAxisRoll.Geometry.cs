using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// The roll applied to a trace geometry that is only planned, not yet in the model. Written from its caller (Eldeza.Editor.Pipe.Reactors's
/// closing trace segment connector); no file of the first commit holds it.
/// </summary>
public readonly partial record struct TraceCenterAxisRoll
{
    /// <summary>
    /// The geometry with both connection points turned about its centre axis, as <see cref="ApplyTo(Eldeza.ModelsRepository.Products.IProductInstance, TraceGeometry)"/>
    /// turns the trace's model: the connection points' positions lie on that axis and stay; the axis ends it was fitted
    /// to stay too.
    /// </summary>
    public TraceGeometry ApplyTo(TraceGeometry segmentGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(segmentGeometry);

        var transformation = GetTransformation(segmentGeometry);

        return new TraceGeometry(segmentGeometry.BeginAxis, segmentGeometry.EndAxis,
            Transform(segmentGeometry.BeginConnectionPoint, transformation),
            Transform(segmentGeometry.EndConnectionPoint, transformation),
            segmentGeometry.SurfaceWidth, segmentGeometry.SurfaceHeight);
    }

    private static ConnectionPointParameters Transform(in ConnectionPointParameters connectionPoint, TransformationMatrix transformation)
        => new(transformation * connectionPoint.Matrix, connectionPoint.Profile, connectionPoint.Width, connectionPoint.Height,
            connectionPoint.AlignmentSlotCount);
}
