/*
 * Binds the generic concurrent data cache to products-with-old-connection-points data, with one
 * instance per lifetime scope tagged IProjectLifetimeTag; all behaviour comes from
 * ConcurrentDataCache.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.OldFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentProductsWithOldConnectionPointsDataCache : ConcurrentDataCache<IProductsWithOldConnectionPointsData>
	{
		public ConcurrentProductsWithOldConnectionPointsDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			// The null check runs only after the base constructor has already received
			// eventPublisher.
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
