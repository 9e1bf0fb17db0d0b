using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.MeshGeometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Default trace-graphic-symbol representation: the line that the axis's interpolation points
/// and the symbol's offset points define.
/// </summary>
/// <remarks>
/// The drawn line runs from the first point to the last point, both derived from the axis's
/// interpolation points and the symbol's offset points. Nothing is drawn when the axis has
/// fewer than two interpolation points.
/// </remarks>
[TraceGraphicSymbolRepresentation]
internal sealed partial class LinearTraceGraphicSymbolRepresentation
    : LineRepresentation
    , ITraceGraphicSymbolRepresentation
{
    // Straight segments take a single span.
    public TraceSegmentInterpolation TraceSegmentInterpolation
        => TraceSegmentInterpolation.Linear;

    public BoundingBox3D GetBoundBox(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData);

        IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
        IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
        // Fewer than two points cannot define a line, so an empty box is returned instead of
        // indexing past the list.
        if (interpolationPoints.Count < 2)
        {
            return BoundingBox3D.None;
        }

        // Only these two endpoints set the bounds, so the box matches the straight line that Draw
        // renders.
        Position3D firstPoint = GetFirstPoint(interpolationPoints, offsetPoints);
        Position3D lastPoint = GetLastPoint(interpolationPoints, offsetPoints);
        return GetBoundBox([firstPoint, lastPoint]);
    }

    public void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData);
        Guard.ThrowIf.Argument.IsNull(geometry);

        IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
        IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
        // This uses the same two-point guard as GetBoundBox, so a symbol with no bounds is never
        // drawn.
        if (interpolationPoints.Count < 2)
        {
            return;
        }

        Position3D firstPoint = GetFirstPoint(interpolationPoints, offsetPoints);
        Position3D lastPoint = GetLastPoint(interpolationPoints, offsetPoints);
        LineRepresentation.Draw([firstPoint, lastPoint], geometry);
    }

    /// <summary>
    /// Default grips: one grip per instance grip, transformed by the owner's transformation and
    /// carrying the graphic-symbol grip traits. No grips when the axis has fewer than two
    /// interpolation points.
    /// </summary>
    public IReadOnlyList<DefaultCustomGripData> GetGripPoints(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, TransformationMatrix ownerTransformation, IReadOnlyList<InstanceGrip> grips)
    {
        // traceGraphicSymbolData is not checked here because this method never reads it.
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(ownerTransformation);
        Guard.ThrowIf.Argument.IsNull(grips);

        // This uses the same two-point rule as Draw, so a symbol that is not drawn gets no grips.
        if (axis.InterpolationPoints.Count < 2)
        {
            return [];
        }
        // Every grip carries the shared GraphicSymbolGripDataTraits.Instance, so all grips share
        // the same traits.
        return grips
            .Select(g => new DefaultCustomGripData(
                g.Transform(ownerTransformation),
                GraphicSymbolGripDataTraits.Instance))
            .ToList();
    }
}
