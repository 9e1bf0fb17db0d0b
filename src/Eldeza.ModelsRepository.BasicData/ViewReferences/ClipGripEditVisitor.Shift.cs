using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// The pan grip's drag and the contour vertices a vertex or edge grip moves.
/// </summary>
internal readonly partial struct ClipGripEditVisitor
{
    /// <summary>
    /// The pan grip moves the content by the shift; the contour and height stay.
    /// </summary>
    public ClipGripEditResult VisitPanContent()
    {
        TransformationMatrixStruct content = _contentTransformation;
        var origin = content.Transform(Position3D.Zero);
        var moved = content.WithTranslation(new Position3D(origin.X + _shift.X, origin.Y + _shift.Y, origin.Z + _shift.Z));
        return new ClipGripEditResult(ClipGripEditKind.PanContent, _contour, _height, moved);
    }

    /// <summary>
    /// The contour with the grip's vertices (one for a vertex grip, both ends for an edge grip)
    /// moved in plan by the shift, and every vertex lifted by <paramref name="deltaZ"/>, so the
    /// contour stays flat.
    /// </summary>
    private ConstantList<Position3D> ShiftGripVertices(int firstVertexIndex, int lastVertexIndex, Meter deltaZ)
    {
        var vertices = ConstantList.CreateBuilder<Position3D>(_contour.Count);
        for (var index = 0; index < _contour.Count; index++)
        {
            var vertex = _contour[index];
            var isGripVertex = index == firstVertexIndex || index == lastVertexIndex;
            vertices.Add(new Position3D(
                isGripVertex ? vertex.X + _shift.X : vertex.X,
                isGripVertex ? vertex.Y + _shift.Y : vertex.Y,
                vertex.Z + deltaZ));
        }

        return vertices.MoveToConstant();
    }
}
