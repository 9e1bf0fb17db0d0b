/*
 * Immutable value snapshot of a view clip reference's contour, height, content transformation,
 * label placement and edit-preview flag, compared by value.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments
{
    internal readonly record struct ViewClipReferenceDrawSnapshot(
        ConstantList<Position3D> Contour,
        Length Height,
        TransformationMatrixStruct ContentTransformation,
        ViewReferenceLabelPlacement LabelPlacement,
        bool IsEditPreview
    );
}
