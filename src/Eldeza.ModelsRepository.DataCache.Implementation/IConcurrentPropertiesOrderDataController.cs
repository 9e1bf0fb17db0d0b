/*
 * Declares properties order caching. It can synchronize entries for given product ids, try to get
 * or add an order entry for a family composition, or get or add one for a family. TryGetOrAdd's
 * entry may be null when it returns false.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public interface IConcurrentPropertiesOrderDataController
    {
        void SynchronizeCacheForProducts(ReadOnlySet<ModelId> productIds);
        bool TryGetOrAdd(IReadOnlyFamilyComposition familyComposition,
            [MaybeNullWhen(false)] out IDataCacheEntry<IPropertiesOrderData> orderEntry);
        IDataCacheEntry<IPropertiesOrderData> GetOrAdd(IReadOnlyFamily family);
    }
}
