/*
 * Supplies a project-scoped concurrent cache for IColorByVelocityData entries; storage, lookup and
 * change publishing all come from ConcurrentDataCache, and this class only fixes the data type.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  internal sealed class ConcurrentColorByVelocityDataCache : ConcurrentDataCache<IColorByVelocityData>
  {
    public ConcurrentColorByVelocityDataCache(IConcurrentEventPublisher eventPublisher)
      : base(eventPublisher)
    {
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
  }
}
