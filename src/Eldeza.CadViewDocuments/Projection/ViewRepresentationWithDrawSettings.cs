/*
 * Pairs a view representation with the draw context to use for it. It forwards the projection
 * matrix and DWG scale queries to the representation's DwgViewDataEntry, and forwards world
 * drawing to the representation itself.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.Projection;

public readonly record struct ViewRepresentationWithDrawSettings(
    IViewRepresentation ViewRepresentation,
    EntityDrawContext DrawContext)
{
    /// <summary>
    /// Converts the representation's typed id into an untyped InstanceId.
    /// </summary>
    public InstanceId UntypedId => ViewRepresentation.Id.AsUntyped();

    public TransformationMatrixStruct GetProjectionTransformationMatrix()
    {
        return ViewRepresentation.DwgViewDataEntry.GetProjectionTransformationMatrix();
    }

    public PositiveScalar GetDwgScaleOrDefault()
    {
        return ViewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault();
    }

    public bool SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // Draws with an empty grip offsets provider and the stored draw context; the returned flag
        // comes straight from the representation.
        return ViewRepresentation.SubWorldDraw(worldDraw, entityController, GripOffsetsProvider<ICustomGripData>.Empty, DrawContext);
    }
}
