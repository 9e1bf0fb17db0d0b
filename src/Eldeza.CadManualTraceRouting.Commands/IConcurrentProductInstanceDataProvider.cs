using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands
{
    /// <summary>
    /// The product instance data the project's data cache holds for an instance, read by the routing jig's joint
    /// element selector (written from its implementation and callers: the first commit holds no contract).
    /// </summary>
    internal interface IConcurrentProductInstanceDataProvider
    {
        /// <summary>
        /// The instance's cached data, or null when the cache holds no entry for it.
        /// </summary>
        IProductInstanceData? TryGetProductInstanceData(in ProductInstanceId productInstanceId);
    }
}
