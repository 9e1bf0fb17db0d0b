/*
 * Data for a table view: a path, a category hierarchy, document filters and the current table view
 * profile. Each is rejected when null and then exposed unchanged. The profile is held directly as
 * an object rather than as a cache entry, and no inner cache entries are reported.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public sealed class TableViewData : ITableViewData
    {
        public TableViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies,
            ICurrentTableViewProfile tableViewProfile)
        {
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);
            Guard.ThrowIf.Argument.IsNull(tableViewProfile);
            
            Path = path;
            CategoryHierarchy = categoryHierarchy;
            FilteringFamilies = filteringFamilies;
            TableViewProfile = tableViewProfile;
        }

        public IViewPath Path { get; }

        public CategoryHierarchy CategoryHierarchy { get; }

        public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
        
        public ICurrentTableViewProfile TableViewProfile { get; }

        /// <summary>
        /// The profile is not an IDataCacheEntry, so it does not appear here, and the result is
        /// always the shared empty array.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();
    }
}
