using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Default axis representation: the line through the interpolation points.
/// </summary>
[AxisRepresentation]
internal sealed partial class LinearAxisRepresentation
    : LineRepresentation
    , IAxisRepresentation
{
    // Straight segments take a single span.
    public TraceSegmentInterpolation TraceSegmentInterpolation
        => TraceSegmentInterpolation.Linear;

    public BoundingBox3D GetBoundBox(IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        return GetBoundBox(axis.InterpolationPoints);
    }

    public void Draw(IAxis axis, IGiGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(geometry);
        Draw(axis.InterpolationPoints, geometry);
    }

    /// <summary>
    /// Default grips: one grip per instance grip, carrying the axis direction and whether the
    /// grip location is the end vertex of the axis. Each grip is transformed by the owner's
    /// transformation.
    /// </summary>
    public IReadOnlyList<AxisCustomGripData> GetGripPoints(IAxis axis, TransformationMatrix ownerTransformation, IReadOnlyList<InstanceGrip> grips)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(ownerTransformation);
        Guard.ThrowIf.Argument.IsNull(grips);
        // A grip counts as the end vertex only if its untransformed location equals
        // axis.EndVertex; the grip position itself is transformed.
        return grips.Select(g => new AxisCustomGripData(
            g.Transform(ownerTransformation),
            axis.Direction,
            g.Location.Equals(axis.EndVertex)))
        .ToList();
    }
}
