/*
 * Declares a provider that tries to compute a 3D bounding box for a drawable family entry in a
 * given view, reporting success through its return value.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

public interface IConcurrentGraphicFamilyBoundingBoxProvider
{
  bool TryGetBoundingBox(
    IDataCacheEntry<IDrawableFamilyData<IGraphic>> drawableFamilyEntry,
    GraphicController graphicController,
    IDataCacheEntry<ISpaceDwgViewData> viewDataEntry,
    out BoundingBox3D boundingBox);
}
