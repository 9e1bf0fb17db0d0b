/*
 * Declares one parameterless call that synchronizes VCS local changes data.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal interface IConcurrentVCSLocalChangesDataController
    {
        void SynchronizeData();
    }
}
