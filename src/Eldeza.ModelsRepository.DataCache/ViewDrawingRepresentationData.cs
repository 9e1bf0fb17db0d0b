/*
 * Pairs a drawing view's cache entry with the drawable object entries keyed by instance Id, which
 * represent that view. Both inputs are required, and all entries are exposed together as inner
 * cache entries.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ViewDrawingRepresentationData : IViewDrawingRepresentationData
    {
        public ViewDrawingRepresentationData(
            ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> objectsForRepresentations,
            IDataCacheEntry<IViewData> dwgViewData)
        {
            // The dictionary is a struct, so it is validated through IsValid, while the view entry
            // gets a null check.
            ThrowIf.Argument.IsStructNotInitialized(objectsForRepresentations.IsValid,
                nameof(objectsForRepresentations));
            ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));

            ObjectsForRepresentation = objectsForRepresentations;
            DrawingViewData = dwgViewData;
        }

        public ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> ObjectsForRepresentation { get; }
        public IDataCacheEntry<IViewData> DrawingViewData { get; }

        /// <summary>
        /// The view entry comes first, then the object entries in dictionary value order. Three
        /// objects give four entries with the view at the head.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries =>
            ObjectsForRepresentation.Values.Cast<IDataCacheEntry<object>>().Prepend(DrawingViewData);
    }
}
