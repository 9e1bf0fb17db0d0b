/*
 * Declares a bounding-box provider tied to one drawable family data type, exposed as a Type, with
 * the same try-get signature; the call logger above wraps implementations of it.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

public interface ISpecificGraphicFamilyBoundingBoxProvider
{
  Type DrawableFamilyDataType { get; }

  bool TryGetBoundingBox(
    IDataCacheEntry<IDrawableFamilyData<IGraphic>> drawableFamilyEntry,
    GraphicController graphicController,
    IDataCacheEntry<ISpaceDwgViewData> viewDataEntry,
    out BoundingBox3D boundingBox);
}
