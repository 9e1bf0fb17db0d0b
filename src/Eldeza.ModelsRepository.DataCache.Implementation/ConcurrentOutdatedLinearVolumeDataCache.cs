using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных устаревшего линейного объема
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOutdatedLinearVolumeDataCache : ConcurrentDataCache<OutdatedLinearVolumeData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentOutdatedLinearVolumeDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentOutdatedLinearVolumeDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // No IsDataSame override exists here, so the base comparison applies.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

}
