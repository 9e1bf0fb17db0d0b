using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных проекта о соответствиях семейств конструкций и труб.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectConstructionMappingsDataCache : ConcurrentDataCache<ProjectConstructionMappingsData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProjectConstructionMappingsDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already run with the publisher when this check executes.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }

    /// <inheritdoc />
    protected override bool IsDataSame(ProjectConstructionMappingsData oldData, ProjectConstructionMappingsData newData)
    {
        // Both values must be non-null; a null on either side throws instead of counting as a
        // change.
        Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));
        Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));

        // The data type's Equals decides whether subscribers are notified, so it must compare
        // every field they rely on.
        return oldData.Equals(newData);
    }
}
