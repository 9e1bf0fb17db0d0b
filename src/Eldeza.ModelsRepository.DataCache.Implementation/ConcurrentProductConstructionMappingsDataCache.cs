/*
 * Caches product construction mappings per project on top of ConcurrentDataCache. It decides
 * whether new data counts as a change by the mapping type's own Equals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных отображений конструкции на данные продуктов
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductConstructionMappingsDataCache : ConcurrentDataCache<ProductConstructionMappingsData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentProductConstructionMappingsDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentProductConstructionMappingsDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Returns true when Equals reports the two values equal. A null argument on either side throws
    /// ArgumentNullException. What counts as equal is defined by ProductConstructionMappingsData,
    /// and it falls back to reference equality unless that type overrides Equals.
    /// </summary>
    protected override bool IsDataSame(ProductConstructionMappingsData oldData, ProductConstructionMappingsData newData) {
        Guard.ThrowIf.Argument.IsNull(oldData);
        Guard.ThrowIf.Argument.IsNull(newData);

        return oldData.Equals(newData);
    }
}
