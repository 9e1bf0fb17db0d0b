/*
 * Gets or adds the grip group cache entries of a product instance or of a family, as a read-only
 * list.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentGripGroupDataCacheController
{
    IReadOnlyList<IDataCacheEntry<GripGroup>> GetOrAddCacheEntries(ProductInstanceId productInstanceId);

    IReadOnlyList<IDataCacheEntry<GripGroup>> GetOrAddCacheEntries(FamilyId familyId);
}
