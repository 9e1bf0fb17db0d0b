/*
 * Concurrent cache holding the project's list of family facades, keyed like its base
 * ConcurrentDataCache. It overrides only the test the base uses to compare the held list with a
 * new one.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о фасадах семейств проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectFamiliesDataCache : ConcurrentDataCache<IProjectFamilyFacadesData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProjectFamiliesDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(IProjectFamilyFacadesData oldData, IProjectFamilyFacadesData newData)
    {
        // A null on either side throws instead of being treated as a change.
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

        // Order matters: the same facades listed in another order count as different data, so the
        // order in which the list is built affects this result.
        return oldData.Facades.SequenceEqual(newData.Facades);
    }
}
