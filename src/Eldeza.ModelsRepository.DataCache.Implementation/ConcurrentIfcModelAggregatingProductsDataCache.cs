using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных агрегирующих компонентов ifc-модели
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcModelAggregatingProductsDataCache : ConcurrentDataCache<IIfcModelAggregatingProductsData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentIfcModelAggregatingProductsDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentIfcModelAggregatingProductsDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // There is no IsDataSame override, so old and new data are compared by the base class.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

}
