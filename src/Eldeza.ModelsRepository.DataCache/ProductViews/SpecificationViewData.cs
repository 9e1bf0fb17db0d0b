/*
 * Data for a specification view: a path, a category hierarchy and a list of document filters. All
 * three must be non-null and are stored as given. Unlike the DWG views, it carries no product id
 * or scale, and it reports no inner cache entries.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public sealed class SpecificationViewData : ISpecificationViewData
    {
        public SpecificationViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies)
        {
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);

            Path = path;
            CategoryHierarchy = categoryHierarchy;
            FilteringFamilies = filteringFamilies;
        }

        public IViewPath Path { get; }

        public CategoryHierarchy CategoryHierarchy { get; }

        public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }

        /// <summary>
        /// Returns the shared empty array on every read.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();
    }
}
