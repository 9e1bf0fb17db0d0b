using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// Keeps the project's cache of product instances that match more than one graphical layout of
    /// their view's DWG view template.
    /// Thread Safe
    /// </summary>
    internal interface IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController
    {
        /// <summary>
        /// Records, for the given product instances of a view, the layout each one got and every
        /// layout it matched; instances that matched no more than one layout are dropped from the
        /// view's data. With <paramref name="forceRefillViewData"/> the view's earlier data is
        /// dropped first.
        /// </summary>
        void UpdateCacheForView(ViewId viewId, ConstantDictionary<ProductInstanceId, GraphicalLayoutSelectionResult> targetProductInstancesOnView, bool forceRefillViewData);

        /// <summary>
        /// Drops the view's data from the cache.
        /// </summary>
        void ClearForView(ViewId viewId);
    }
}
