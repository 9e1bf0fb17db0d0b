/*
 * Keeps the project family facades cache in step with model additions and removals by passing each
 * synchronization to the families data cache controller.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный реактор изменения структуры семейств проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectFamiliesChangeReactor : ConcurrentProjectChangeReactor
{
    /// <summary>
    /// The reactor holds no state of its own beyond this controller.
    /// </summary>
    private readonly IConcurrentProjectFamiliesDataCacheController _projectFamiliesDataCacheController;

    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="projectFamiliesDataCacheController">Контроллер данных кэша фасадов семейств проекта.</param>
    public ConcurrentProjectFamiliesChangeReactor(IConcurrentProjectFamiliesDataCacheController projectFamiliesDataCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(projectFamiliesDataCacheController, nameof(projectFamiliesDataCacheController));

        _projectFamiliesDataCacheController = projectFamiliesDataCacheController;
        // Called from the constructor so the cache is filled as soon as the reactor exists, not
        // only after the first add or remove event. The field must be assigned first because the
        // override reads it.
        SynchronizeProjectData();
    }

    private protected override void SynchronizeProjectData()
    {
        _projectFamiliesDataCacheController.SynchronizeData();
    }
}
