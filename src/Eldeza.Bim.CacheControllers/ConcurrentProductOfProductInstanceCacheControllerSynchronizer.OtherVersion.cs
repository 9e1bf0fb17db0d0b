using System.Diagnostics.CodeAnalysis;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Cache controller <see cref="IConcurrentProductOfProductInstanceCacheController"/> synchronizer guarantees that
/// the product cache controller will be updated together with the product description router updates with
/// respect to concurrent operations.
/// </summary>
/// <remarks>
/// Cache controller synchronizer cannot be registered in the container using the
/// <see cref="RepositoryDataCacheControllerAttribute"/> attribute, because in this case its
/// <see cref="Subscribe"/> method would execute before the <see cref="IConcurrentProductOfProductInstanceCacheController"/>'s
/// initialization, and the subscription would not take place.
/// However, instance product synchronizer pipiline should be set up before execution any other subscribers.
/// To ensure the correct order of execution subscribers, the synchronizer is displayed separately in the database structure,
/// and initialized strictly in its first place.
/// For the convenience of working with repositories, the  <see cref="IConcurrentProductOfProductInstanceCacheController"/>
/// synchronizer does not provide access to the errors raised during data processing and synchronization.
/// It is expected that the product cache controller will work for a long time and in a private context, so
/// it makes no sense to fill the external context with errors generated in the internal context and resolved within
/// the internal context without the participation of external code.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[SuppressMessage(
	"Design",
	"CA1001:Types that own disposable fields should be disposable",
	Justification = "An issue with serviceable code analyzer.")]
internal sealed partial class ConcurrentProductOfProductInstanceCacheControllerSynchronizer :
	IConcurrentRepositoryDescriptionRouterSubscriber
{
	public ConcurrentProductOfProductInstanceCacheControllerSynchronizer(
		IConcurrentCacheAccess<IProductOfProductInstance> cacheAccess)
	{
		// The cache access is kept for the whole project lifetime scope, and every routed instance
		// writes through it.
		Guard.ThrowIf.Argument.IsNull(cacheAccess);

		_cacheAccess = cacheAccess;
	}

	/// <summary>
	/// Subscribes the product of product instance cache controller to the description router containing
	/// the retrieved product instance descriptions.
	/// </summary>
	/// <param name="router">
	/// The product instance router which the concurrent product of product instance cache controller synchronizer
	/// will subscribe to.
	/// </param>
	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		// Subscribe builds its pipeline on the router at once, so a null router is rejected before
		// any routing is set up.
		Guard.ThrowIf.Argument.IsNull(router);

		// Every instance of every product is routed here, whatever its type, so the cache gets one
		// entry per instance id; an id seen twice reuses the existing entry instead of adding
		// another.
		router
			.ForProducts<IAnyProductDescription>()
			.ForInstances<IAnyProductInstanceDescription>()
			.Do((data) => _ = _cacheAccess.GetOrAddDataCacheEntry(data.Item2.Id.AsUntyped()));
	}
}
