using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// The project's predefined family facade caches taken together: the entry of a family in the cache of its facade type
    /// (the predefined family cache controller wrapper holds them; the drawable family data controller reads through it).
    /// </summary>
    internal interface IConcurrentFamilyCacheAccessComposition
    {
        /// <summary>
        /// The entry of <paramref name="familyId"/> in the facade cache of <paramref name="familyType"/>, created on request.
        /// </summary>
        IDataCacheEntry<IPredefinedFamilyFacade> GetOrAddDataCacheEntry(Type familyType, FamilyId familyId);
    }
}
