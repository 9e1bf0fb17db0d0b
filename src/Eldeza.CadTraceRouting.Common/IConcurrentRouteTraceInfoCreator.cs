using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadTraceRouting.Common;

/// <summary>
/// Gathers what a new route of a product's trace needs.
/// </summary>
public interface IConcurrentRouteTraceInfoCreator
{
    /// <summary>
    /// Returns the joint elements, traces, systems, current level and selection profiles a route of the target
    /// product inserted in the given view may use.
    /// </summary>
    CadTask<RouteTraceInfo> CreateAsync(ProductId targetProductId, ViewId viewIdToTraceInsert);
}
