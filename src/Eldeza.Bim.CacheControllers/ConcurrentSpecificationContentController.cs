/*
 * Subscribes to OpenSpecificationDataEventArgs events and, for each message, asks the
 * SpecificationContent cache for the entry of the opened document, so the content is requested as
 * soon as the event arrives. The generic arguments name the publish and executor strategy types
 * the event broker applies.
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
internal sealed class ConcurrentSpecificationContentController :
	IConcurrentEventSubscriber<ISpecificationViewData, OpenSpecificationDataEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IConcurrentCacheAccess<SpecificationContent> _cacheAccess;

	public ConcurrentSpecificationContentController(IConcurrentCacheAccess<SpecificationContent> cacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
		this._cacheAccess = cacheAccess;
	}

	#region IConcurrentEventSubscriber<ISpecificationViewData,OpenSpecificationDataEventArgs,IStraightPublishStrategy,IAnyThreadExecutorStrategy> Members
	public Task OnRaise(EventPack<OpenSpecificationDataEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
		// Each message's DocumentId becomes an untyped key, and the returned entry is discarded
		// because only the get-or-add call is wanted. An empty pack does nothing.
		foreach (var eventMessage in pack)
			this._cacheAccess.GetOrAddDataCacheEntry(eventMessage.EventArgs.DocumentId.AsUntyped());
		// All work is synchronous, so an already completed task is returned.
		return Task.CompletedTask;
	}
	#endregion
}
