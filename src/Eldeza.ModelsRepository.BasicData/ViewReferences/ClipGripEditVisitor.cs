/*
 * Turns a drag shift into a new contour and height for vertex and edge grips, with separate rules
 * for bottom-plane and top-plane grips. Both rules clamp the resulting height at Length.MinValue
 * and return the content transformation unchanged.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Applies 3D grip shifts and rebuilds clip-zone contour and height.
/// </summary>
/// <remarks>
/// The returned height is clamped so that it never falls below the minimum length.
/// </remarks>
internal readonly partial struct ClipGripEditVisitor : IClipGripVisitor<ClipGripEditResult>
{
    private readonly ConstantList<Position3D> _contour;
    private readonly Length _height;
    private readonly TransformationMatrix _contentTransformation;
    private readonly SpaceVector _shift;

    public ClipGripEditVisitor(
        ConstantList<Position3D> contour,
        Length height,
        TransformationMatrix contentTransformation,
        SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(contentTransformation, nameof(contentTransformation));

        _contour = contour;
        _height = height;
        _contentTransformation = contentTransformation;
        _shift = shift;
    }

    public ClipGripEditResult VisitVertex(int vertexIndex, bool isTop) =>
        ApplyShift(vertexIndex, vertexIndex, isTop);

    public ClipGripEditResult VisitEdge(int firstVertexIndex, int lastVertexIndex, bool isTop) =>
        ApplyShift(firstVertexIndex, lastVertexIndex, isTop);

    /// <summary>
    /// The contour count is matched but ignored; only isTop picks the branch.
    /// </summary>
    private ClipGripEditResult ApplyShift(int firstVertexIndex, int lastVertexIndex, bool isTop) =>
        (isTop, _contour.Count) switch
        {
            (false, _) => ApplyBottomShift(firstVertexIndex, lastVertexIndex),
            _ => ApplyTopShift(firstVertexIndex, lastVertexIndex)
        };

    private ClipGripEditResult ApplyBottomShift(int firstVertexIndex, int lastVertexIndex)
    {
        // Dragging the base up by shift.Z shrinks the height by the same amount: height 3 m with
        // shift.Z 1 m gives 2 m, while shift.Z 5 m is clamped to Length.MinValue.
        Length minimumHeight = Length.CreateOrThrow(Meter.Max(
            _height.Meter - _shift.Z, Length.MinValue.Meter));
        // The height actually lost, 1 m in the example, becomes the vertical offset for the grip
        // vertices, so a clamped drag passes a smaller offset than shift.Z.
        ConstantList<Position3D> gripVertices = ShiftGripVertices(
            firstVertexIndex,
            lastVertexIndex,
            _height - minimumHeight);
        return new ClipGripEditResult(
            ClipGripEditKind.ResizeContour,
            gripVertices,
            minimumHeight,
            _contentTransformation);
    }

    private ClipGripEditResult ApplyTopShift(int firstVertexIndex, int lastVertexIndex)
    {
        // A top grip changes only the height, for example 3 m plus shift.Z 0.5 m gives 3.5 m, so
        // the vertices get a zero vertical offset.
        Meter deltaZ = Meter.Zero;
        Length height = Length.CreateOrThrow(Meter.Max(
            _height.Meter + _shift.Z, Length.MinValue.Meter));
        ConstantList<Position3D> gripVertices = ShiftGripVertices(
            firstVertexIndex,
            lastVertexIndex,
            deltaZ);
        return new ClipGripEditResult(
            ClipGripEditKind.ResizeContour,
            gripVertices,
            height,
            _contentTransformation);
    }
}
