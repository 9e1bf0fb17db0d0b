/*
 * Computes the bounding box of a CAD block's geometry, scaling it by the reciprocal of the drawing
 * scale stored in the cached view data. As a ref struct it lives only on the stack and holds just
 * the cache entry.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public readonly ref struct BoundBoxCalculator
{
  private readonly IDataCacheEntry<ISpaceDwgViewData> _dwgViewDataEntry;

  internal BoundBoxCalculator(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
  {
    Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
    _dwgViewDataEntry = dwgViewDataEntry;
  }

  public BoundingBox3D Calculate(IDbBlockTableRecord blockTableRecord)
  {
    Guard.ThrowIf.Argument.IsNull(blockTableRecord, nameof(blockTableRecord));
    // The reciprocal of the stored scale is passed on, so a stored scale of 1000 gives a factor of
    // 0.001.
    double dwgScale = 1.0 / (double)_dwgViewDataEntry.GetDwgScaleOrDefault();
    DbExtents? geomExtents = blockTableRecord.GetGeomExtents();
    // A block without geometric extents yields BoundingBox3D.None instead of a box.
    return geomExtents == null
      ? BoundingBox3D.None
      : geomExtents.ToBoundingBox(dwgScale);
  }
}
