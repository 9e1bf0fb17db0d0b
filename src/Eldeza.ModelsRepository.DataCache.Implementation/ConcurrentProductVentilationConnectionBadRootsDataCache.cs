/*
 * Concurrent cache of bad-root data for ventilation connections, keyed like its base
 * ConcurrentDataCache and publishing through the injected event publisher. It overrides only the
 * test the base uses to compare held data with new data.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о вентиляционных корнях продуктов.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductVentilationConnectionBadRootsDataCache : ConcurrentDataCache<IProductVentilationConnectionBadRootData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductVentilationConnectionBadRootsDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(IProductVentilationConnectionBadRootData oldData, IProductVentilationConnectionBadRootData newData)
    {
        // Both sides must be non-null; a null on either side throws instead of counting as a
        // difference.
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

        // Compared element by element in order with default element equality: the same roots in
        // another order count as a change.
        return oldData.ProductBadRoots.SequenceEqual(newData.ProductBadRoots);
    }
}
