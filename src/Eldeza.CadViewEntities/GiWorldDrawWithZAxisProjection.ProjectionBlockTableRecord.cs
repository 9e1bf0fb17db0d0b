using System;
using Eldeza.CadGeometryConverters;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public sealed partial class GiWorldDrawWithZAxisProjection
{
   /// <summary>
   /// The part's hidden-edge projection as the view's camera sees it: from the camera's origin in
   /// the model (in drawing units), along its view direction.
   /// </summary>
   private ObjectId GetOrCreateBlockTableRecordWithProjection(EntityController entityController, Guid partId)
   {
      TransformationMatrixStruct modelToCamera = _spaceDwgViewDataCacheEntry.GetProjectionTransformationMatrix().Inverse();
      double dwgScale = (double)_spaceDwgViewDataCacheEntry.GetDwgScaleOrDefault();

      return _projectionOfGraphicCreator.GetOrCreateBlockTableRecord(
         entityController,
         entityController.PartsManipulator.GetPartEntityId(partId),
         modelToCamera.Translation.ToCadPoint(dwgScale),
         modelToCamera.ZAxis().ToCadVector());
   }
}
