using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о старых зданиях и уровнях с разбивкой по продуктам.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductOldBuildingsAndLevelsDataCache : ConcurrentDataCache<ProductOldBuildingsAndLevelsData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductOldBuildingsAndLevelsDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base class receives the publisher before this check runs, so a null publisher
        // reaches the base constructor first.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(ProductOldBuildingsAndLevelsData oldData, ProductOldBuildingsAndLevelsData newData)
    {
        // Both values must be non-null; a null on either side throws instead of counting as a
        // change.
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));

        // Equality of the data type decides whether a push is treated as unchanged, so its Equals
        // must cover every field that matters to subscribers.
        return oldData.Equals(newData);
    }
}
