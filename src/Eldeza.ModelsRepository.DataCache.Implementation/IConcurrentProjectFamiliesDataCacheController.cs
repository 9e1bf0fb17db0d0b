/*
 * Declares a single parameterless call that synchronizes project family cache data.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public interface IConcurrentProjectFamiliesDataCacheController
    {
        void SynchronizeData();
    }
}
