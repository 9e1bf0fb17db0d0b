/*
 * Concurrent cache of project-level old buildings and levels data, keyed like its base
 * ConcurrentDataCache. It adds only a change test based on the data type's own Equals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о старых зданиях и уровнях проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectOldBuildingsAndLevelsDataCache : ConcurrentDataCache<ProjectOldBuildingsAndLevelsData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProjectOldBuildingsAndLevelsDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(ProjectOldBuildingsAndLevelsData oldData, ProjectOldBuildingsAndLevelsData newData)
    {
        // Both sides must be non-null; a null on either side throws rather than counting as a
        // difference.
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));

        // The result rests entirely on ProjectOldBuildingsAndLevelsData.Equals; without an
        // override of it, two separate instances with equal content would compare unequal.
        return oldData.Equals(newData);
    }
}
