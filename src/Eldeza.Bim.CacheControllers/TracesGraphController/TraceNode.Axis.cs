namespace Eldeza.Bim.CacheControllers.TracesGraphController;

using Prisarix.Common.ValueObjects.Common;

internal sealed partial class TraceNode
{
    /// <summary>
    /// The first and the last point of the trace's axis, taken to the global coordinates by the
    /// trace's transformation.
    /// </summary>
    private static (Position3D BeginAxis, Position3D EndAxis) GetAxis(TraceWithConnections trace)
    {
        var transformation = trace.Instance.TransformationMatrix.Transformation;
        var points = trace.Instance.Axis.InterpolationPoints;
        return (transformation.Transform(points[0]), transformation.Transform(points[^1]));
    }
}
