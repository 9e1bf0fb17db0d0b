using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о продуктах с опцией помещений.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithRoomOptionDataCache : ConcurrentDataCache<IProductsWithRoomOptionData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductsWithRoomOptionDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already received the publisher when this check runs; the base
        // class decides data sameness.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
