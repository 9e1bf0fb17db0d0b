/*
 * Declares a grip group cache controller that returns cache entries for a predefined family's grip
 * groups and synchronizes the cache against a set of family ids.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips
{
    internal interface IConcurrentOldGripGroupDataCacheController
    {
        IReadOnlyList<IDataCacheEntry<GripGroup>> GetOrAddCacheEntries(
            IReadOnlyPredefinedFamily family);

        void SynchronizeDataCache(ReadOnlySet<FamilyId> familyIds);
    }
}
