/*
 * Caches grip groups per project, taking storage and change publishing from ConcurrentDataCache.
 * Two groups count as the same data only when their grip positions match element by element in the
 * same order.
 */
using System;

using Enumerable = System.Linq.Enumerable;

using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Grips;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кеша данных рукоятки координат
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGripGroupDataCache : ConcurrentDataCache<GripGroup> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentGripGroupDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentGripGroupDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Reordering the same positions counts as different data. A null group on either side throws
    /// ArgumentNullException.
    /// </summary>
    protected override bool IsDataSame(GripGroup oldData, GripGroup newData) {
        Guard.ThrowIf.Argument.IsNull(newData);
        Guard.ThrowIf.Argument.IsNull(oldData);

        // Compares with the default equality of the position type, and lengths must match too.
        return Enumerable.SequenceEqual(oldData.GripPositions, newData.GripPositions);
    }
}
