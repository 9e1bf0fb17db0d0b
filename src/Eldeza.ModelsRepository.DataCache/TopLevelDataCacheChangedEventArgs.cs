/*
 * Event data for a data cache change at the top level, carrying only an instance Id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class TopLevelDataCacheChangedEventArgs : AnyLevelDataCacheChangedEventArgs
    {
        public TopLevelDataCacheChangedEventArgs(InstanceId instanceId) : base(instanceId) { }
    }
}
