using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The line's end points: the axis's first and last interpolation points shifted by the symbol's
/// first and last offset points (a missing offset is none).
/// </summary>
internal sealed partial class LinearTraceGraphicSymbolRepresentation
{
    /// <summary>
    /// Draws the line with the dragged grip's end (grip 0 the first point, any other the last) moved
    /// by the offset.
    /// </summary>
    public void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData);
        Guard.ThrowIf.Argument.IsNull(geometry);
        Guard.ThrowIf.Argument.IsNull(grip);

        IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
        IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
        if (interpolationPoints.Count < 2)
        {
            return;
        }

        Position3D firstPoint = GetFirstPoint(interpolationPoints, offsetPoints);
        Position3D lastPoint = GetLastPoint(interpolationPoints, offsetPoints);
        Position3D gripPoint = grip.Index == 0 ? firstPoint : lastPoint;
        LineRepresentation.Draw([firstPoint, lastPoint], geometry, gripPoint + offset, grip.Index);
    }

    private static Position3D GetFirstPoint(IReadOnlyList<Position3D> interpolationPoints, IReadOnlyList<Position3D> offsetPoints) =>
        offsetPoints.Count > 0 ? interpolationPoints[0] + offsetPoints[0] : interpolationPoints[0];

    private static Position3D GetLastPoint(IReadOnlyList<Position3D> interpolationPoints, IReadOnlyList<Position3D> offsetPoints) =>
        offsetPoints.Count > 1 ? interpolationPoints[^1] + offsetPoints[^1] : interpolationPoints[^1];
}
