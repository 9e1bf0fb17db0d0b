/*
 * Holds serialised graphic product data keyed by model identifier; the dictionary is kept as
 * passed in, not copied.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ParametricGraphicProductsData : IParametricGraphicProductsData
    {
        public ParametricGraphicProductsData(IReadOnlyDictionary<ModelId, byte[]> parametricGraphicProducts)
        {
            Guard.ThrowIf.Argument.IsNull(parametricGraphicProducts);

            ParametricGraphicProducts = parametricGraphicProducts;
        }
        
        public IReadOnlyDictionary<ModelId, byte[]> ParametricGraphicProducts { get; }

        #region IDataWithInnerEntries Members

        /// <summary>
        /// The values are raw byte arrays rather than cache entries, so the nested-entry sequence
        /// is always empty.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                return Array.Empty<IDataCacheEntry<object>>();
            }
        }

        #endregion
    }
}
