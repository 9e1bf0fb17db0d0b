/*
 * Gives ProductsWithTableTemplateData a concrete concurrent cache that inherits all caching from
 * ConcurrentDataCache, hands it the event publisher and rejects a null publisher;
 * InstancePerMatchingLifetimeScope ties it to IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Tables;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithTableTemplateDataCache : ConcurrentDataCache<ProductsWithTableTemplateData>
{
    public ConcurrentProductsWithTableTemplateDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
