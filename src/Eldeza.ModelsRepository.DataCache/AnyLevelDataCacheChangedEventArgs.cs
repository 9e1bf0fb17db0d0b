/*
 * Immutable event payload that names the instance whose cached data changed.
 */
namespace Eldeza.ModelsRepository.DataCache
{
    public class AnyLevelDataCacheChangedEventArgs : EventArgs
    {
        public AnyLevelDataCacheChangedEventArgs(DataProvider.InstanceId instanceId)
        {
            InstanceId = instanceId;
        }

        public DataProvider.InstanceId InstanceId { get; }
    }
}
