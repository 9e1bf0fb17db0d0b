/*
 * Rebuilds the project's family facade list from two sources and pushes it into the project
 * families cache under a single key. Families described in the repository come first. Standard
 * families from the provider are appended only when their instance id is not already present, so a
 * repository family takes precedence over a standard one with the same id. Each list item is an
 * entry obtained from the facade data controller, and the whole list is pushed at once.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils.ProgramRepository;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный контроллер данных кэша семейств проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectFamiliesDataCacheController : IConcurrentProjectFamiliesDataCacheController
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentFamilyFacadeDataController _familyFacadeDataController;
    private readonly IConcurrentDataCacheInternal<IProjectFamilyFacadesData> _projectFamiliesDataCache;
    private readonly IConcurrentStandardFamilyDataProvider _standardFamilyDataProvider;
    /// <summary>
    /// The single key under which the whole list is stored: the server repository's id, read once
    /// at construction.
    /// </summary>
    private readonly InstanceId _projectFamiliesId;

    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="repository">Репозиторий моделей.</param>
    /// <param name="familyFacadeDataController">Контроллер семейства и его фасада.</param>
    /// <param name="projectFamiliesDataCache">Конкурентный кэш данных фасадов семейств проекта.</param>
    /// <param name="serverRepository">Серверный репозиторий, в котором находится семейство.</param>
    /// <param name="standardFamilyDataProvider">Провайдер данных о стандартных семействах.</param>
    /// <param name="programRepositoriesImportHelper">The program's repositories, whose loaders fill the standard
    /// family provider when it is built: taken here so that the first synchronization already lists the program's
    /// families.</param>
    public ConcurrentProjectFamiliesDataCacheController(
        IConcurrentRepository repository,
        IConcurrentFamilyFacadeDataController familyFacadeDataController,
        IConcurrentDataCacheInternal<IProjectFamilyFacadesData> projectFamiliesDataCache,
        IConcurrentServerRepository serverRepository,
        IConcurrentStandardFamilyDataProvider standardFamilyDataProvider,
        IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
    {
        Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
        Guard.ThrowIf.Argument.IsNull(projectFamiliesDataCache, nameof(projectFamiliesDataCache));
        Guard.ThrowIf.Argument.IsNull(familyFacadeDataController, nameof(familyFacadeDataController));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(standardFamilyDataProvider, nameof(standardFamilyDataProvider));
        Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper, nameof(programRepositoriesImportHelper));

        _repository = repository;
        _familyFacadeDataController = familyFacadeDataController;
        _projectFamiliesDataCache = projectFamiliesDataCache;
        _standardFamilyDataProvider = standardFamilyDataProvider;
        _projectFamiliesId = serverRepository.RepositoryId;
    }

    /// <inheritdoc />
    public void SynchronizeData()
    {
        // The read connection stays open for both loops and the push, and is disposed when the
        // method returns.
        using var connection = _repository.ReadConnection();
        // Holds every id already placed in the list, so the second loop can reject repeats.
        var inProjectIds = new HashSet<InstanceId>();
        var collection = new List<IDataCacheEntry<IFamilyFacadeData>>();

        foreach (var family in connection.FamilyDescriptions)
        {
            // The entry comes from the facade controller rather than being built here, and its id
            // drives de-duplication.
            var entry = _familyFacadeDataController.GetOrAddDataCacheEntry(family);
            collection.Add(entry);
            inProjectIds.Add(entry.Id);
        }

        // Provider families are visited after the repository ones, so they can only fill ids that
        // are not yet taken.
        foreach (var (instanceId, family) in _standardFamilyDataProvider.GetFamilies())
        {
            // Add returns false for an id seen before: if a repository family and a standard
            // family both have id A, only the repository entry stays, and an id repeated by the
            // provider is added once.
            if (inProjectIds.Add(instanceId))
            {
                collection.Add(_familyFacadeDataController.GetOrAddDataCacheEntry(instanceId, family));
            }
        }

        // Pushed even when both sources are empty, which replaces the held list with an empty one.
        // The families cache compares facades in order, so repository-first ordering here affects
        // whether a push counts as a change.
        _projectFamiliesDataCache.PushData(_projectFamiliesId, new ProjectFamilyFacadesData(collection));
    }
}
