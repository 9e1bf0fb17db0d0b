/*
 * Subscribes to OpenTableViewEventArgs events and requests the TableViewContent cache entry for
 * each opened view. It works like the specification content subscriber but is keyed by ViewId.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;
using System.Threading.Tasks;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewContentController : IConcurrentEventSubscriber<ITableViewData, OpenTableViewEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IConcurrentCacheAccess<TableViewContent> _cacheAccess;

	public ConcurrentTableViewContentController(IConcurrentCacheAccess<TableViewContent> cacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
		this._cacheAccess = cacheAccess;
	}

	#region IConcurrentEventSubscriber<ITableViewData,OpenTableViewEventArgs,IStraightPublishStrategy,IAnyThreadExecutorStrategy> Members
	public Task OnRaise(EventPack<OpenTableViewEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
		// Messages are handled in pack order. Each ViewId becomes an untyped key, and the returned
		// entry is not kept.
		foreach (var eventMessage in pack)
			this._cacheAccess.GetOrAddDataCacheEntry(eventMessage.EventArgs.ViewId.AsUntyped());
		// Nothing is awaited, so the returned task is already complete; an empty pack also returns
		// it at once.
		return Task.CompletedTask;
	}
	#endregion
}
