/*
 * Declares one parameterless call that synchronizes the VCS data cache.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public interface IConcurrentVCSDataController
    {
        void SynchronizeData();
    }
}
