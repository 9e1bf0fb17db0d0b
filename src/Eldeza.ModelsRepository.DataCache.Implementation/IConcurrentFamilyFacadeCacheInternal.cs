/*
 * Declares family facade cache operations keyed by FamilyId: ensuring an entry exists, pushing
 * data, getting or adding an entry, clearing, and registering a handler for entry requests.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal interface IConcurrentFamilyFacadeCacheInternal
        : IConcurrentDataCacheBase
    {
        void EnsureCacheEntryCreated(FamilyId id);
        void PushData(FamilyId familyId, IPredefinedFamilyFacade dataCache);
        IDataCacheEntry<IPredefinedFamilyFacade> GetOrAddDataCacheEntry(FamilyId familyId);
        void ClearData(FamilyId id);
        void RegisterDataCacheEntryRequested(InitializeDataCacheEventHandler handler);
    }
}
