/*
 * Holds the list of aggregating product records; lookups over that list live in the matching
 * extension class.
 */
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class IfcModelAggregatingProductsData : IIfcModelAggregatingProductsData
    {
        public IfcModelAggregatingProductsData(ConstantList<IfcAggregatingProductData> aggregatingProducts)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(aggregatingProducts.IsValid);

            AggregatingProducts = aggregatingProducts;
        }

        public ConstantList<IfcAggregatingProductData> AggregatingProducts { get; }

        /// <summary>
        /// The records are plain values rather than cache entries, so the nested-entry sequence is
        /// always empty.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                return Array.Empty<IDataCacheEntry<object>>();
            }
        }
    }
}
