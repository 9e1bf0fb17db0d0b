/*
 * Binds the generic concurrent data cache to products-with-old-meshes data, with one instance per
 * project-tagged lifetime scope. The constructor passes the event publisher to ConcurrentDataCache
 * and then checks it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.OldFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentProductsWithOldMeshesDataCache : ConcurrentDataCache<IProductsWithOldMeshesData>
	{
		public ConcurrentProductsWithOldMeshesDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
