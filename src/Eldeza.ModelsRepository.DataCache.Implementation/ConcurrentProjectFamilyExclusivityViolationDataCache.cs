using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о несоблюдении ограничения эксклюзивности семейств в проекте.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectFamilyExclusivityViolationDataCache : ConcurrentDataCache<IProjectFamilyExclusivityViolationData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProjectFamilyExclusivityViolationDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already received the publisher when this check runs; data
        // sameness is decided by the base class.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
