/*
 * Concurrent cache of system-break data for ventilated systems, keyed like its base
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
/// Конкурентный кэш данных продуктов о разрывах в вентилируемых системах.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductVentilationSystemBreaksDataCache : ConcurrentDataCache<IProductVentilationSystemBreaksData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductVentilationSystemBreaksDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(IProductVentilationSystemBreaksData oldData, IProductVentilationSystemBreaksData newData)
    {
        // A null on either side throws rather than being treated as changed data.
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

        // Order-sensitive comparison with default element equality: equal breaks listed in a
        // different order, or lists of different length, count as different.
        return oldData.SystemBreaks.SequenceEqual(newData.SystemBreaks);
    }
}
