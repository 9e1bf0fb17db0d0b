using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных отображения конструкции на данные продуктов для конкретного примичара
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInstanceConstructionMappingDataCache : ConcurrentDataCache<InstanceConstructionMappingData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentInstanceConstructionMappingDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentInstanceConstructionMappingDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // This check runs only after the base constructor has already received eventPublisher.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Sameness here is exactly what Equals of InstanceConstructionMappingData defines, and a
    /// result of true skips the update.
    /// </summary>
    protected override bool IsDataSame(InstanceConstructionMappingData oldData, InstanceConstructionMappingData newData) {
        Guard.ThrowIf.Argument.IsNull(oldData);
        Guard.ThrowIf.Argument.IsNull(newData);

        // A value that is equal but a different object still counts as unchanged.
        return oldData.Equals(newData);
    }
}
