/*
 * Extends the grip group cache controller contract with a lookup of grip group cache entries by
 * predefined family, and a SynchronizeDataCache call that takes a set of family ids.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips;

public interface IConcurrentOldGripGroupDataCacheController : IConcurrentGripGroupDataCacheController
{
  IReadOnlyList<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> GetOrAddCacheEntries(IReadOnlyPredefinedFamily family);

  void SynchronizeDataCache(ReadOnlySet<FamilyId> familyIds);
}
