/*
 * Reads a family's name from its cache entry, giving empty text when the entry holds no data or
 * the name is null.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache
{
    public static class FamilyDataCacheEntryExtensions
    {
        public static string GetNameOrEmpty(
            this IDataCacheEntry<IFamilyFacadeData> cacheEntry)
        {
            Guard.ThrowIf.Argument.IsNull(cacheEntry);

            return cacheEntry.GetStringOrEmpty(data => data.Name);
        }
    }
}
