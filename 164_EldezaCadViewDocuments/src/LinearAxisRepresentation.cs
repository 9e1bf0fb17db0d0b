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
internal sealed class LinearAxisRepresentation
    : LineRepresentation
    , IAxisRepresentation
{
    // Straight segments take a single span.
    public TraceSegmentInterpolation TraceSegmentInterpolation
        => TraceSegmentInterpolation.Simple;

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

    public void DrawHighlight(IAxis axis, IGiGeometry geometry, bool isFill, double highlightRatio)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(geometry);

        // The fill path does not use highlightRatio; only the line path below scales its thickness
        // by it.
        if (isFill)
        {
            // Linear axis is a single straight segment between two interpolation points
            // (the start and end of the Single span).
            WorldFillGeometry<HighlightFillVertex>.Single? maybeFill = WorldFillGeometry<HighlightFillVertex>.TrySingle(
                axis.InterpolationPoints[0],
                axis.InterpolationPoints[1],
                vectorAtDistance: null,
                halfWidth: Axis.AxiomaticDiameter / 2.0,
                minSegments: WorldFillGeometry<HighlightFillVertex>.MinSegmentsForMesh,
                transformContext: default,
                transformPoint: static point => point,
                (color, worldXyz) => new HighlightFillVertex(
                    new Prisarix.Common.ValueObjects.Geometry.Position3D(worldXyz.x, worldXyz.y, worldXyz.z),
                    color));
            // TrySingle can return no mesh, for example when the span cannot be built; then
            // nothing is drawn.
            if (maybeFill is { } fill)
            {
                geometry.DrawTargetFill(fill.Vertices, fill.Indices, PrimitiveType.TriangleList);
            }
            return;
        }

        // Default highlight: the thicker axiomatic-cylinder-axis rendering at the resolved thickness.
        HighlightStyle style = RepresentationTraitsScope.ResolveHighlightStyle(isFill, highlightRatio);
        // The thickness is the filled-axis thickness times the style multiplier; with a multiplier
        // of 1.5 it is 1.5 × FilledAxisThickness.
        LineRepresentation.Draw(
            axis.InterpolationPoints,
            geometry,
            HighlightColorResolver.Resolve(geometry.GetColors()),
            linePattern: null,
            thicknessScale: Axis.FilledAxisThickness * style.ThicknessMultiplier,
            applySyntheticWidth: false);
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
