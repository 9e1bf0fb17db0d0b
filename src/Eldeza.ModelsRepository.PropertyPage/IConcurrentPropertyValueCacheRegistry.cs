/*
 * Declares a registry that returns an IConcurrentPropertyValueCache for a family cache entry and
 * property description, plus Clear to empty it.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;

namespace Eldeza.ModelsRepository.PropertyPage
{
    internal interface IConcurrentPropertyValueCacheRegistry
    {
        IConcurrentPropertyValueCache GetOrCreatePropertyCache(IDataCacheEntry<IFamilyDescriptionData> cacheEntry, IPropertyDescriptionData propertyDescriptionData);
        void Clear();
    }
}
