using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Объект, отвечающий за управление папкой с шаблонами приложений.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProjectTemplateDirectoryManager : IConcurrentProjectTemplateDirectoryManager,
    IConcurrentProjectTemplateDirectoryProvider
{
    /// <summary>
    /// Строка, обозначающая ключ параметра в файле пользовательских настроек.
    /// </summary>
    private const string ProjectTemplateDirectoryKey = "ProjectTemplateDirectory";

    /// <summary>
    /// Объект, предназначенный для потокобезопасного доступа к файлу со значениями пользовательских параметров.
    /// </summary>
    private readonly IConcurrentUserDataManager _userDataManager;

    /// <summary>
    /// Строка, используемая в качестве пути к папке с шаблонами по умолчанию.
    /// </summary>
    private readonly string _defaultTemplateDirectory;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentProjectTemplateDirectoryManager"/>.
    /// </summary>
    /// <param name="applicationInformation">Объект, содержащий информацию о Eldeza.</param>
    /// <param name="userDataManager">
    /// Объект, предназначенный для потокобезопасного доступа к файлу со значениями пользовательских параметров.
    /// </param>
    public ConcurrentProjectTemplateDirectoryManager(IApplicationInformation applicationInformation,
        IConcurrentUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        _userDataManager = userDataManager;
        // The default folder is always LocalAppDataFolder\common\ProjectTemplates. It is fixed at
        // construction and not stored in the settings file until
        // SetDefaultProjectTemplateDirectory is called.
        _defaultTemplateDirectory = Path.Combine(applicationInformation.LocalAppDataFolder, "common",
            "ProjectTemplates"
        );
    }

    /// <summary>
    /// Возвращает путь к папке с шаблонами приложений.
    /// </summary>
    /// <returns>Путь к папке с шаблонами приложений.</returns>
    public string GetProjectTemplateDirectory()
    {
        // The value is null when the key has never been saved. Directory.Exists returns false for
        // null or empty input, so that case goes to the default folder.
        string projectTemplateDirectory = _userDataManager.Get<string>(ProjectTemplateDirectoryKey);

        // A stored path is used only while the folder still exists on disk. If it is deleted, the
        // default folder is used instead, but the stored value is left unchanged.
        if (Directory.Exists(projectTemplateDirectory))
            return projectTemplateDirectory;

        // пользовательская папка не задана или не существует – возвращаем папку по умолчанию
        return !Directory.Exists(_defaultTemplateDirectory)
            ? string.Empty
            : _defaultTemplateDirectory;
    }

    /// <summary>
    /// Устанавливает путь к папке с шаблонами приложений.
    /// </summary>
    /// <param name="templateDirectory">Путь к папке с шаблонами приложений.</param>
    public void SetProjectTemplateDirectory(string templateDirectory)
    {
        // Only null is rejected. An empty or missing path is saved as it is, and
        // GetProjectTemplateDirectory ignores it later.
        Guard.ThrowIf.Argument.IsNull(templateDirectory);

        _userDataManager.Set(ProjectTemplateDirectoryKey, templateDirectory);
    }

    /// <summary>
    /// Устанавливает в качестве пути к папке с шаблонами путь к папке по умолчанию.
    /// </summary>
    public void SetDefaultProjectTemplateDirectory()
    {
        // This stores the default path explicitly, so from then on the setting no longer depends
        // on whether the key exists.
        SetProjectTemplateDirectory(_defaultTemplateDirectory);
    }
}
