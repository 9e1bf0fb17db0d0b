/*
 * Draws a square volume as its bounding box and reports that same box as its extent.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
  public sealed class VolumeSquareViewRepresentation : SpaceFamilyViewRepresentationBase<ISpaceSquare>
  {
    internal VolumeSquareViewRepresentation(
      IConcurrentEventPublisher eventPublisher,
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceSquare>> squareDataModel,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
      : base(eventPublisher, squareDataModel, dwgViewData)
    {
      // The base constructor has already received these arguments by the time these checks run.
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      Guard.ThrowIf.Argument.IsNull(squareDataModel, nameof(squareDataModel));
      Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
    }

    protected override bool WorldDrawImpl(
      IGiWorldDraw worldDraw,
      EntityController entityController,
      EntityDrawContext drawContext,
      ISpaceSquare square)
    {
      Guard.ThrowIf.Argument.IsNull(square, nameof(square));
      Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

      // Drawing goes through GetBoundBoxImpl, so the drawn outline and the reported bounding box
      // always match, and changing one changes the other.
      worldDraw.Geometry().DrawBoundingBox(GetBoundBoxImpl(square));

      return true;
    }

    protected override BoundingBox3D GetBoundBoxImpl(ISpaceSquare square)
    {
      Guard.ThrowIf.Argument.IsNull(square, nameof(square));

      // Both drawing and extent reporting end here, in the square's own GetBoundBox.
      return square.GetBoundBox();
    }
  }
}
