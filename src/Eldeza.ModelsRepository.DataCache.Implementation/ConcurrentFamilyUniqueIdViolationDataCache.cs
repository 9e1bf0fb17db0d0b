using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Enumerable = System.Linq.Enumerable;

using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация кэша данных нарушения в модели с общим идентификатором проекта для уникального семейства
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFamilyUniqueIdViolationDataCache : ConcurrentDataCache<IFamilyUniqueIdViolationData> {
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentFamilyUniqueIdViolationDataCache"/>
    /// </summary>
    /// <param name="eventPublisher"><see cref="IConcurrentEventPublisher"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentFamilyUniqueIdViolationDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        // This check runs only after the base constructor has already received eventPublisher.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
