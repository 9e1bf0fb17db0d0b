/*
 * Publishes each host view's outgoing clip reference edges into a structure data cache keyed by
 * the host view id. A non-empty edge list replaces the entry, while an empty list or ForgetView
 * clears it. Unlike the source-view collector it keeps no state of its own and takes no lock, so
 * each call is one push or clear.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentViewClipReferenceStructureCollector :
        IConcurrentViewClipReferenceStructureCollector
    {
        private readonly IConcurrentDataCacheInternal<IViewClipReferenceStructureData> _cache;

        public ConcurrentViewClipReferenceStructureCollector(
            IConcurrentDataCacheInternal<IViewClipReferenceStructureData> cache)
        {
            Guard.ThrowIf.Argument.IsNull(cache, nameof(cache));

            _cache = cache;
        }

        public void OnViewClipsChanged(ViewId hostViewId, ConstantList<ViewClipReferenceEdge> edges)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(edges.IsValid, nameof(edges));

            // A valid empty list and ForgetView end in the same cleared state.
            if (edges.Count > 0)
            {
                _cache.PushData(hostViewId.AsUntyped(), new ViewClipReferenceStructureData(edges));
            }
            else
            {
                // пустые рёбра означают _отсутствие_исходящих_ссылок_ у вершины хост-вида
                _cache.ClearData(hostViewId.AsUntyped());
            }
        }

        public void ForgetView(ViewId hostViewId)
        {
            _cache.ClearData(hostViewId.AsUntyped());
        }
    }
}
