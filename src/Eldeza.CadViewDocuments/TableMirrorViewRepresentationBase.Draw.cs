using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The drawing half of <see cref="TableMirrorViewRepresentationBase{TData}"/> (in no file of the first commit; written
/// from the members the other half leaves unused: the draw state, <c>CreateGraphic</c>, <c>GetScalingMatrix</c>): the
/// state is rebuilt from the placement, the scaling and the mirror or frame graphic each time the graphic parts are
/// invalidated (after the CAD parts prepared the block), and the graphic is drawn under the scaled placement.
/// </summary>
public abstract partial class TableMirrorViewRepresentationBase<TData>
{
    protected override void InvalidateGraphicPartsImpl(GraphicController graphicController)
    {
        // With neither a block nor a label there is nothing to draw, and bounds, snaps and drawing yield nothing.
        var graphic = CreateGraphic(graphicController);
        if (graphic is null)
        {
            _state = null;
            return;
        }

        var transformation = Transformation;
        var scalingMatrix = GetScalingMatrix();
        // The scaling applies first, in the table's own (paper) units, then the placement.
        TransformationMatrixStruct placement = (TransformationMatrix)transformation * (TransformationMatrix)scalingMatrix;
        var boundBox = graphic.LocalBoundBox.IsNone() ? BoundingBox3D.None : graphic.LocalBoundBox.TransformBy(in placement);

        _state = new TableMirrorDrawState(transformation, scalingMatrix, boundBox, graphic);
    }

    protected override bool WorldDraw(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        var state = _state;
        if (state is null)
        {
            return true;
        }

        var geometry = worldDraw.Geometry();
        // A dragged move grip shifts the whole table; the placement and the scaling are pushed under it.
        using var gripCookie = PushGripOffset(geometry, gripOffsetsProvider);
        using var placementCookie = geometry.UsingModelTransform(state.Transformation);
        using var scalingCookie = geometry.UsingModelTransform(state.ScalingMatrix);

        state.Graphic.Draw(worldDraw, entityController);
        return true;
    }

    /// <summary>
    /// One move grip at the placement's origin, in the owner's coordinates; none before the table is drawn.
    /// </summary>
    protected override IEnumerable<DefaultCustomGripData> GetCustomGripPoints(EntityController entityController,
        in TransformationMatrixStruct ownerTransformation)
    {
        if (_state is not { } state)
        {
            return [];
        }

        var grip = new InstanceGrip(Id.AsUntyped(), 0, state.Transformation.Translation, GripMode.Translation);
        return [new DefaultCustomGripData(grip.Transform(in ownerTransformation))];
    }

    private static PushModelTransformationCookie PushGripOffset(IGiGeometry geometry,
        GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider)
    {
        // Only the first dragged grip moves the table (it has one grip).
        foreach (var (_, offset) in gripOffsetsProvider.GetOffsets(geometry.GetWorldToModelTransform()))
        {
            return geometry.UsingModelTransform(
                TransformationMatrixStruct.Identity.WithTranslation(new Position3D(offset.X, offset.Y, offset.Z)));
        }

        return default;
    }
}
