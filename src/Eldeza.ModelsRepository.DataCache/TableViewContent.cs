/*
 * Groups the three cache entries behind a table view: the current profile, the table template and
 * the product with its nested instances. Each must be non-null, and all three are reported as
 * inner cache entries.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class TableViewContent : IDataWithInnerEntries
    {
        public TableViewContent(
            IDataCacheEntry<TableViewProfile> currentProfile,
            IDataCacheEntry<TableTemplate> tableTemplate,
            IDataCacheEntry<IProductWithNestedInstances> nestedInstances)
        {
            // All three are required because InnerCacheEntries yields each of them
            // unconditionally.
            ThrowIf.Argument.IsNull(currentProfile, nameof(currentProfile));
            ThrowIf.Argument.IsNull(tableTemplate, nameof(tableTemplate));
            ThrowIf.Argument.IsNull(nestedInstances, nameof(nestedInstances));

            CurrentProfile = currentProfile;
            TableTemplate = tableTemplate;
            NestedInstances = nestedInstances;
        }

        public IDataCacheEntry<TableViewProfile> CurrentProfile { get; }
        public IDataCacheEntry<TableTemplate> TableTemplate { get; }

        public IDataCacheEntry<IProductWithNestedInstances> NestedInstances { get; }

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // Yields exactly three entries in a fixed order: profile, template, then nested
                // instances.
                yield return CurrentProfile;
                yield return TableTemplate;
                yield return NestedInstances;
            }
        }
    }
}
