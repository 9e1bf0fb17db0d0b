using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectDataCache : ConcurrentDataCache<IProjectData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProjectDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already received the publisher when this check runs; data
        // sameness is decided by the base class.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
