/*
 * Turns batches of property-order change events into a cache resynchronization of the affected
 * products. Subscribe attaches OnPropertiesOrderChanged to the router with the timer-publication
 * and any-thread strategies, scoped through ForFamilies. Each delivered pack is reduced to the
 * distinct model ids it mentions and handed to the properties-order controller in one call.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Events;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реактор на события порядка свойств продуктов.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductPropertiesOrderDataChangeReactor : IConcurrentEventRouterSubscriber
{
    private readonly IConcurrentPropertiesOrderDataController _propertiesOrderDataController;

    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="propertiesOrderDataController">Контроллер обновления данных кэша порядка свойств.</param>
    public ConcurrentProductPropertiesOrderDataChangeReactor(IConcurrentPropertiesOrderDataController propertiesOrderDataController)
    {
        Guard.ThrowIf.Argument.IsNull(propertiesOrderDataController, nameof(propertiesOrderDataController));

        _propertiesOrderDataController = propertiesOrderDataController;
    }

    /// <inheritdoc />
    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter, nameof(eventRouter));

        // The strategy pair decides how events are grouped before delivery and which thread runs
        // the handler, so the handler must not rely on a particular thread.
        eventRouter.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>()
            .ForFamilies()
            .SubscribeOnChangePropertiesOrder(OnPropertiesOrderChanged);
    }

    private void OnPropertiesOrderChanged(EventPack<PropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        // Reducing to a set removes repeats: a pack of five events touching two products yields
        // two model ids.
        var modelIds = pack.Select(x => x.EventArgs.Id.DataObjectId.ModelId).ToHashSet();
        // One call per pack covers every affected product at once rather than one call per event.
        _propertiesOrderDataController.SynchronizeCacheForProducts(modelIds);
    }
}
