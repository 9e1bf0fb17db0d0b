/*
 * Holds an instance's global transformation together with the cache entry for its visibility data.
 * That visibility entry is exposed as the object's only nested cache entry.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class BoundProductInstanceData : IBoundProductInstanceData
    {
        public BoundProductInstanceData(
            TransformationMatrix globalTransformationMatrix,
            IDataCacheEntry<IProductInstanceVisibilityData> productInstanceVisibilityData)
        {
            // Both arguments are guarded against null, so every later reader may assume both are
            // set.
            Guard.ThrowIf.Argument.IsNull(productInstanceVisibilityData);
            Guard.ThrowIf.Argument.IsNull(globalTransformationMatrix);

            GlobalTransformationMatrix = globalTransformationMatrix;
            ProductInstanceVisibilityData = productInstanceVisibilityData;
        }

        public TransformationMatrix GlobalTransformationMatrix { get; }

        public IDataCacheEntry<IProductInstanceVisibilityData> ProductInstanceVisibilityData { get; }

        #region IDataWithInnerEntries Members

        /// <summary>
        /// Yields exactly one entry, the visibility entry, which the constructor has already
        /// checked for null.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                yield return ProductInstanceVisibilityData;
            }
        }

        #endregion
    }
}
