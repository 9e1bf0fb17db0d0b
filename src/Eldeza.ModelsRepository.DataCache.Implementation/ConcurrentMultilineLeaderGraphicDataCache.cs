using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Leaders;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных графического представления многолинейного лидера
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMultilineLeaderGraphicDataCache : ConcurrentDataCache<ILeaderGraphicData<IMultilineLeader>> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentMultilineLeaderGraphicDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentMultilineLeaderGraphicDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // There is no IsDataSame override, so the base class decides sameness.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

}
