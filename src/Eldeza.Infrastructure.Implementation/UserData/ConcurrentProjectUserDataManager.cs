using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Объект, реализующий услуги потокобезопасного управления проектными пользовательскими настройками.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentProjectUserDataManager : IConcurrentProjectUserDataManager
{
    /// <summary>
    /// Максимальное количество проектов пользовательской настройки.
    /// </summary>
    private const int ProjectsCountLimit = 10;

    /// <summary>
    /// Объект синхронизации изменения проектных настроек, общий для всех проектов.
    /// </summary>
    private static readonly object ProjectDataLock = new();

    /// <summary>
    /// Объект, предназначенный для потокобезопасного доступа к файлу со значениями пользовательских параметров.
    /// </summary>
    private readonly IConcurrentUserDataManager _userDataManager;

    /// <summary>
    /// Путь к папке проекта.
    /// </summary>
    private readonly string _projectLocation;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentProjectUserDataManager"/>.
    /// </summary>
    /// <param name="userDataManager">
    /// Объект, предназначенный для потокобезопасного доступа к файлу со значениями пользовательских параметров.
    /// </param>
    /// <param name="projectLocation">Объект, содержащий информацию о папке проекта.</param>
    public ConcurrentProjectUserDataManager(IConcurrentUserDataManager userDataManager,
        IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        _userDataManager = userDataManager;
        // The full path is taken once, so this instance's entries are tied to one project folder.
        // Keys are compared by exact, case-sensitive text.
        _projectLocation = projectLocation.FullPath;
    }

    /// <inheritdoc cref="IConcurrentProjectUserDataManager.GetProjectData{T}"/>
    public T? GetProjectData<T>(string parameterName)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);

        // Each parameter is stored as a list of (project path, value) pairs shared by all
        // projects, with the most recently written project first.
        var userData =
            _userDataManager.Get<IReadOnlyList<KeyValuePair<string, T>>?>(parameterName);

        var pair = userData?.FirstOrDefault(l =>
            string.Equals(l.Key, _projectLocation, StringComparison.Ordinal)
        );

        // pair is a nullable struct. It is null only when nothing is stored under the parameter.
        // When the list exists but has no matching path, FirstOrDefault yields a pair with a null
        // key and a default value, so the result is still default(T).
        if (!pair.HasValue)
            return default(T);


        return pair.Value.Value;
    }

    /// <inheritdoc cref="IConcurrentProjectUserDataManager.SetProjectData{T}"/>
    public void SetProjectData<T>(string parameterName, T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(parameterName);

        lock (ProjectDataLock)
        {
        // The stored list is copied with ToList, so changes below do not touch the cached object
        // until Set replaces it.
        var projectData = _userDataManager.Get<IReadOnlyList<KeyValuePair<string, T>>>(
                              parameterName
                          )
                       ?.ToList() ??
                          new List<KeyValuePair<string, T>>();

        var pair = projectData.FirstOrDefault(l =>
            string.Equals(l.Key, _projectLocation, StringComparison.Ordinal)
        );

        // If no entry matches, FirstOrDefault returns a default pair, which is taken to mean this
        // project has no entry yet.
        if (pair.Equals(default(KeyValuePair<string, T>)))
        {
            // A new project goes to the front. If that makes 11 entries, the one at index 10, the
            // least recently written, is dropped, so at most 10 projects are kept.
            projectData.Insert(0, new KeyValuePair<string, T>(_projectLocation, value));
            if (projectData.Count > ProjectsCountLimit)
            {
                projectData.RemoveAt(ProjectsCountLimit);
            }
        }
        else
        {
            // An existing entry is moved to the front with its new value, so the count does not
            // change.
            projectData.Remove(pair);
            projectData.Insert(0, new KeyValuePair<string, T>(_projectLocation, value));
        }

        // The list comparer makes an unchanged list, with the same keys and values in the same
        // order, skip the write to disk.
        var comparer = new ProjectDataEqualityComparer<T>();

        _userDataManager.Set(parameterName, projectData, comparer);
        }
    }
}
