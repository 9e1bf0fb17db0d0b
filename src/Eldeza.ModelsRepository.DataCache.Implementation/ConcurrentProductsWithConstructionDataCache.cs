using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о продуктах с конструкционными объектами.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithConstructionDataCache : ConcurrentDataCache<ProductsWithConstructionData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductsWithConstructionDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already received the publisher when this check runs; no custom
        // comparison is defined, so the base rule decides whether data changed.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
