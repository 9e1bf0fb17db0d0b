using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

/// <summary>
/// Keeps the graph of views and the source views their clips show, and the cycles found in it, in the cycle caches.
/// </summary>
/// <remarks>
/// Thread safe.
/// </remarks>
public interface IConcurrentViewClipReferenceCyclicDependenciesCollector
{
    /// <summary>
    /// A view's source views (or its name) changed.
    /// </summary>
    /// <param name="viewId">The view.</param>
    /// <param name="sourceViewIds">The source views its clips show.</param>
    /// <param name="displayName">The view's name, as cycles are told by.</param>
    void OnViewChanged(ViewId viewId, ConstantSet<ViewId> sourceViewIds, string displayName);

    /// <summary>
    /// Forgets a removed view.
    /// </summary>
    /// <param name="viewId">The view.</param>
    void ForgetView(ViewId viewId);
}
