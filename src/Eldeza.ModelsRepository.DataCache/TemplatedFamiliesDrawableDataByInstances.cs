/*
 * Read-only view of drawable family cache entries grouped by product instance, where each instance
 * maps to an array of entries. Because it is a struct, a default value has an invalid dictionary.
 * Callers check IsValid first, and Empty is the valid value for no data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    /// <summary>
    /// Marks IsValid as required before use, since default(...) leaves Data uninitialized.
    /// </summary>
    [StructShouldBeCheckedBeforeUse(nameof(IsValid))]
    public readonly record struct TemplatedFamiliesDrawableDataByInstances<TData>(
        ConstantDictionary<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>> Data)
        where TData : class, IDrawableFamilyData
    {
        /// <summary>
        /// A valid but empty instance, unlike default, which is invalid.
        /// </summary>
        public static readonly TemplatedFamiliesDrawableDataByInstances<TData> Empty = new(
            ConstantDictionary<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>.Empty);

        public IEnumerable<IDataCacheEntry<TData>> AllDataCacheEntries
        {
            get
            {
                // Flattens instance by instance: two instances with 2 and 3 families give 5
                // entries.
                foreach (var familiesData in Data.Values)
                foreach (var family in familiesData)
                    yield return family;
            }
        }

        public bool IsValid => Data.IsValid;

        public bool IsEmpty => Data.IsEmpty;

        /// <summary>
        /// Counts instances, not family entries; in the example above it is 2.
        /// </summary>
        public int ProductInstancesCount => Data.Count;

        public Dictionary<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>.KeyCollection
            ProductInstanceIds => Data.Keys;

        public bool TryGetFamiliesData(ProductInstanceId instanceId,
            out ImmutableArray<IDataCacheEntry<TData>> familiesData)
        {
            return Data.TryGetValue(instanceId, out familiesData);
        }
    }
}
