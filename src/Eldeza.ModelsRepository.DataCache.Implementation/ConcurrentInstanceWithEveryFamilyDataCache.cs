using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных примичара с каждым семейством
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInstanceWithEveryFamilyDataCache : ConcurrentDataCache<IInstanceWithEveryFamily> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentInstanceWithEveryFamilyDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentInstanceWithEveryFamilyDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // There is no IsDataSame override, so comparison is left to the base class.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
