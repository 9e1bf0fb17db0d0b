/*
 * Computes where each grip is drawn from the contour and height alone: bottom grips on the contour
 * plane, top grips lifted by the full height, and the pan grip at the center of the clip volume.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Maps clip-grip semantics to stable 3D positions for rendering without reading or interpreting content
/// geometry.
/// </summary>
internal readonly partial struct ClipGripPositionVisitor : IClipGripVisitor<Position3D>
{
    private readonly ConstantList<Position3D> _contour;
    private readonly Length _height;

    public ClipGripPositionVisitor(ConstantList<Position3D> contour, Length height)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));

        _contour = contour;
        _height = height;
    }

    public Position3D VisitPanContent()
    {
        // The plan center of the contour bounds, placed half the height above the bottom Z.
        Position2D planCenter = ClipContourGeometry.GetContourBounds(_contour).Center();
        Meter bottomOrigin = ClipContourGeometry.GetBottomZ(_contour);
        Meter centerElevation = bottomOrigin + _height / 2;

        return new Position3D(planCenter.X, planCenter.Y, centerElevation);
    }

    /// <summary>
    /// Top grips reuse the bottom position raised by the height.
    /// </summary>
    private Position3D GetPositionOnPlane(Position3D bottomPosition, bool isTop) =>
        isTop
            ? new Position3D(bottomPosition.X, bottomPosition.Y, bottomPosition.Z + _height.Meter)
            : bottomPosition;
}
