/*
 * Declares a facade data controller that returns a cache entry either from a family description or
 * from an instance id paired with given facade data.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public interface IConcurrentFamilyFacadeDataController
    {
        IDataCacheEntry<IFamilyFacadeData> GetOrAddDataCacheEntry(
            IFamilyDescription optionDescription);

        IDataCacheEntry<IFamilyFacadeData> GetOrAddDataCacheEntry(
            InstanceId id,
            IFamilyFacadeData facadeData);
    }
}
