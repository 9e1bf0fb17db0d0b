using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.DataCacheControllers;

/// <summary>
/// Takes several cache entries at once from a cache access, one for each id, in the ids' order.
/// </summary>
public static class ConcurrentCacheAccessExtensions
{
    /// <summary>
    /// The entries of the given product instances, created (still without data) where missing.
    /// </summary>
    public static ConstantList<IDataCacheEntry<TData>> GetOrAddDataCacheEntries<TData>(this IConcurrentCacheAccess<TData> cacheAccess,
                                                                                     IEnumerable<ProductInstanceId> productInstanceIds)
        where TData : class
    {
        Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
        Guard.ThrowIf.Argument.IsNull(productInstanceIds, nameof(productInstanceIds));

        return productInstanceIds.Select(id => cacheAccess.GetOrAddDataCacheEntry(id.AsUntyped())).ToConstantList();
    }

    /// <summary>
    /// The entries of the given families, created (still without data) where missing.
    /// </summary>
    public static ConstantList<IDataCacheEntry<TData>> GetOrAddDataCacheEntries<TData>(this IConcurrentCacheAccess<TData> cacheAccess,
                                                                                     IEnumerable<FamilyId> familyIds)
        where TData : class
    {
        Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));

        return familyIds.Select(id => cacheAccess.GetOrAddDataCacheEntry(id.AsUntyped())).ToConstantList();
    }
}
