using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

// Outline of one resolved view clip reference.
// Stores the bottom contour and the height measured along world +Z;
// the top polygon is reconstructed by lifting each bottom vertex by the same height,
// so the two faces stay parallel.
readonly partial struct ViewClipReferenceOutline
{
    private readonly ConstantList<Position3D> _contour;   // bottom ring.
    private readonly Length _height;                      // height along world +Z.
    private readonly bool _hasTop;                        // true unless the height is flat.

    public ViewClipReferenceOutline(ConstantList<Position3D> contour, Length height)
    {
        // A default-constructed list is rejected, so the contour is always an initialized list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));

        _contour = contour;
        _height = height;
        // Decided once here, so a flat height yields no top face and Lift is not needed.
        _hasTop = !ClipZoneHeight.IsFlat(height);
    }

    // Top-polygon vertex for a bottom vertex.
    // Only the Z ordinate changes.
    private Position3D Lift(Position3D bottom) => new Position3D(bottom.X, bottom.Y, bottom.Z + _height.Meter);
}
