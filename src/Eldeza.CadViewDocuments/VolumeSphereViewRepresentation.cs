/*
 * Draws a spherical volume as a tessellated shell and reports its bounding box. The tessellator is
 * injected at construction and used on every draw, turning the sphere's radius into vertices and
 * triangle index triplets.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
  public sealed class VolumeSphereViewRepresentation : SpaceFamilyViewRepresentationBase<ISpaceSphere>
  {
    private readonly ISphereTessellator _sphereTessellator;

    internal VolumeSphereViewRepresentation(
      IConcurrentEventPublisher eventPublisher,
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceSphere>> sphereDataModel,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
      ISphereTessellator sphereTessellator)
      : base(eventPublisher, sphereDataModel, dwgViewData)
    {
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      Guard.ThrowIf.Argument.IsNull(sphereDataModel, nameof(sphereDataModel));
      Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
      Guard.ThrowIf.Argument.IsNull(sphereTessellator, nameof(sphereTessellator));

      _sphereTessellator = sphereTessellator;
    }

    protected override bool WorldDrawImpl(
      IGiWorldDraw worldDraw,
      EntityController entityController,
      EntityDrawContext drawContext,
      ISpaceSphere sphere)
    {
      Guard.ThrowIf.Argument.IsNull(sphere, nameof(sphere));
      Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

      // Only the radius goes to the tessellator, so the placement and orientation of the shell
      // come entirely from the sphere's transformation below.
      var (vertexList, faceIndexTriplets) = _sphereTessellator.Tessellate(sphere.Radius);

      // The using block limits the model transform to the Shell call, so later geometry from the
      // same draw is not transformed.
      using (worldDraw.Geometry().UsingModelTransform(sphere.Transformation))
        worldDraw.Geometry().Shell(vertexList, faceIndexTriplets);

      return true;
    }

    protected override BoundingBox3D GetBoundBoxImpl(ISpaceSphere sphere)
    {
      Guard.ThrowIf.Argument.IsNull(sphere, nameof(sphere));

      // The extent comes from the sphere itself, not from the tessellated mesh.
      return sphere.GetBoundBox();
    }
  }
}
