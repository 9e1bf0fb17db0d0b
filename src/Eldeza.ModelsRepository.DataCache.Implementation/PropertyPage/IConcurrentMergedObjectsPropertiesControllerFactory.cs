/*
 * Declares creation of a merged objects properties controller for one consumer instance id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    internal interface IConcurrentMergedObjectsPropertiesControllerFactory
    {
        IConcurrentMergedObjectsPropertiesController Create(InstanceId consumerId);
    }
}
