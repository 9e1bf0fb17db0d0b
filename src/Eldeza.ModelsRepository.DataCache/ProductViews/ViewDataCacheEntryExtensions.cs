/*
 * Extension methods that read view settings straight from a cache entry. Each method rejects a
 * null entry, takes the entry's data with GetData and treats that data as possibly null. It then
 * either forwards to the null-tolerant data extensions or applies a false default. As a result, an
 * entry whose data is null still yields a value.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public static class ViewDataCacheEntryExtensions
    {
        public static PositiveScalar GetDwgScaleOrDefault(this IDataCacheEntry<IDwgViewData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            // When GetData returns null, the data-level GetDwgScaleOrDefault returns
            // DefaultViewParameters.DwgScale.
            var data = cacheEntry.GetData();
            return data.GetDwgScaleOrDefault();
        }
        
        public static PositiveScalar GetDocumentScaleOrDefault(this IDataCacheEntry<IDwgViewData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            var data = cacheEntry.GetData();
            return data.GetDocumentScaleOrDefault();
        }

        public static bool GetShowProjection(this IDataCacheEntry<ISpaceDwgViewData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            // Null data gives false, the same fallback that GetHideAuxiliaryGraphics uses.
            return cacheEntry.GetData()?.ShowProjection ?? false;
        }
        
        public static bool GetHideAuxiliaryGraphics(this IDataCacheEntry<ISpaceDwgViewData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            return cacheEntry.GetData()?.HideAuxiliaryGraphics ?? false;
        }

        public static TransformationMatrixStruct GetProjectionTransformationMatrix(this IDataCacheEntry<ISpaceDwgViewData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            var data = cacheEntry.GetData();
            // Resolves to the identity matrix when the data or its projection matrix is null.
            return data.GetProjectionTransformationMatrix();
        }
    }
}
