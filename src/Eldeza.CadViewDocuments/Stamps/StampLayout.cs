/*
 * Turns a stamp's prepared parts into a draw state. The frame block is opened read-only and, while
 * it stays open, passed with the placement matrix and drawing scale to CreateDrawState. A null or
 * unopenable frame block yields no draw state rather than an exception. Block bounding boxes come
 * from the controller's calculator, with BoundingBox3D.None for a null or unopenable id.
 */
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.Set;
using static Eldeza.CadViewDocuments.Resources.Strings;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed partial class StampLayout
{
    /// <summary>
    /// Created on first request and then reused for every later draw state this instance builds.
    /// </summary>
    private ViewReferenceErrorLabel? _templateNotFoundLabel;

    public StampDrawState? Create(
        GraphicController graphicController,
        StampParts parts,
        ConstantSet<StampTableKind> tablesWithMissingTemplate,
        TransformationMatrixStruct framePlacement,
        PositiveScalar dwgScale)
    {
        Guard.ThrowIf.Argument.IsNull(parts);
        // The set is a struct, so an uninitialized default instance is rejected here rather than
        // read later.
        Guard.ThrowIf.Argument.IsStructNotInitialized(tablesWithMissingTemplate.IsValid);

        if (parts.FrameBlockId.IsNull)
            return null;

        if (!graphicController.OpenCadObjectService.TryOpen(parts.FrameBlockId, OpenMode.ForRead, out IDbBlockTableRecord? frameBlock))
            return null;

        // The cookie keeps the frame block open until CreateDrawState has returned.
        using var _ = frameBlock.ToCookie();
        return CreateDrawState(graphicController, parts, tablesWithMissingTemplate, frameBlock, framePlacement, dwgScale);
    }

    private ViewReferenceErrorLabel GetOrCreateTemplateNotFoundLabel(MTextCreator mTextCreator) =>
        _templateNotFoundLabel ??= ViewReferenceErrorLabel.Create(mTextCreator, StampTemplateNotFoundLabel);

    private static BoundingBox3D CalculateBlockBoundBox(GraphicController graphicController, ObjectId blockId)
    {
        if (blockId.IsNull || !graphicController.OpenCadObjectService.TryOpen(blockId, OpenMode.ForRead, out IDbBlockTableRecord? block))
            return BoundingBox3D.None;

        using var _ = block.ToCookie();
        BoundBoxCalculator boundBoxCalculator = graphicController.BoundBoxCalculator;
        return boundBoxCalculator.Calculate(block);
    }
}
