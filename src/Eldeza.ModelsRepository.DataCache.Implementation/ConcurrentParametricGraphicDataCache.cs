using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных графического представления параметрического элемента
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricGraphicDataCache : ConcurrentDataCache<IParametricGraphicData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentParametricGraphicDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentParametricGraphicDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // There is no IsDataSame override, so old and new data are compared by the base class.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

}
