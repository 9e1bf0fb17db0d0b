/*
 * Supplies and moves grips for view-clip reference facades. The grips come from the facade's base
 * contour and height through ClipGripEdit.GetPositions, and they depend on no other family. A move
 * in a composition ignores the graphic-model family and goes to the family-only move. The
 * constructor requires an event publisher.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[GripPointProvider]
internal sealed partial class ViewClipReferenceGripPointProvider : GripPointProvider<IViewClipReference>
{
    public ViewClipReferenceGripPointProvider(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
    }

    protected override GripGroup GetGripGroup(IViewClipReference facade,
        out IReadOnlyList<FamilyId>? dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(facade);

        // The grips are derived only from this facade's own contour and height, so no other family
        // is reported.
        dependencies = null;

        // The contour is converted once, and that same list is used for both the emptiness check
        // and GetPositions.
        var baseContour = facade.BaseContour.ToConstantList();

        // An empty contour gives an empty grip group, and GetPositions is called only for a
        // non-empty contour.
        return baseContour.IsEmpty
            ? new GripGroup(Array.Empty<Prisarix.Common.ValueObjects.Common.Position3D>())
            : new GripGroup(ClipGripEdit.GetPositions(baseContour, facade.Height).AsReadOnly());
    }

    protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess,
        PredefinedFamily<IViewClipReference> family, ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel,
        int gripNumber, Prisarix.Common.ValueObjects.Common.SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // graphicModel is ignored, so a composition move goes through the same path as a
        // family-only move.
        MoveGripAtIndexInFamily(readAccess, family, gripNumber, shift);
    }

    private readonly IConcurrentEventPublisher _eventPublisher;
}
