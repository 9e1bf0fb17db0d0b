namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Container;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Core.Container.ProjectScope;
    using Eldeza.Core.Wpf;
    using Eldeza.EventBroker;
    using Eldeza.EventBroker.Strategies;
    using Eldeza.Infrastructure.Model.UserData;
    using Eldeza.Project;
    using Eldeza.ProjectExplorer.Resources;
    using Eldeza.ProjectExplorer.ViewModels.Commands;
    using Eldeza.Windows.Input.ContextMenu;
    using Prisarix.Scaffolding;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;

    /// <inheritdoc cref="IConcurrentTemplateProjectListViewModel"/>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentTemplateProjectListViewModel :
        BaseDisposableAsync,
        IConcurrentTemplateProjectListViewModel,
        IConcurrentEventSubscriber<object, ProjectTemplateDirectoryUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {
        /// <summary>
        /// Время жизни.
        /// </summary>
        private readonly IAsyncLifetime _lifetime;

        /// <summary>
        /// Фабрика объектов команд создания проекта на основе шаблона.
        /// </summary>
        private readonly IFactory<IProjectConfiguration, INewProjectFromTemplateCommand> _newProjectFromTemplateCommandFactory;

        /// <summary>
        /// Диспетчер директории шаблонов проекта.
        /// </summary>
        private readonly IConcurrentProjectTemplateDirectoryManager _projectTemplateDirectoryManager;

        /// <summary>
        /// Сервис, отображающий диалоговые окна.
        /// </summary>
        private readonly IModalWindowService _modalWindowService;

        /// <summary>
        /// Время жизни команд пунктов меню.
        /// </summary>
        private IAsyncNestedLifetime _menuItemCommandsLifetime;

        /// <summary>
        /// Шаблоны проекта.
        /// </summary>
        private IReadOnlyList<ContextMenuItem> _templateProjects = Array.Empty<ContextMenuItem>();

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ConcurrentTemplateProjectListViewModel"/> класса.
        /// </summary>
        /// <param name="lifetime">Время жизни.</param>
        /// <param name="newProjectFromTemplateCommandFactory">
        /// Фабрика объектов команд создания проекта на основе шаблона.
        /// </param>
        /// <param name="projectTemplateDirectoryManager">
        /// Диспетчер директории шаблонов проекта.
        /// </param>
        /// <param name="modalWindowService">Сервис, отображающий диалоговые окна.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="lifetime"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="newProjectFromTemplateCommandFactory"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="projectTemplateDirectoryManager"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="modalWindowService"/> равен <see langword="null"/>.
        /// </exception>
        public ConcurrentTemplateProjectListViewModel(
            IAsyncLifetime lifetime,
            IFactory<IProjectConfiguration, INewProjectFromTemplateCommand> newProjectFromTemplateCommandFactory,
            IConcurrentProjectTemplateDirectoryManager projectTemplateDirectoryManager,
            IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(newProjectFromTemplateCommandFactory);
            Guard.ThrowIf.Argument.IsNull(projectTemplateDirectoryManager);
            Guard.ThrowIf.Argument.IsNull(modalWindowService);

            _lifetime = lifetime;
            _newProjectFromTemplateCommandFactory = newProjectFromTemplateCommandFactory;
            _projectTemplateDirectoryManager = projectTemplateDirectoryManager;
            _modalWindowService = modalWindowService;

            _menuItemCommandsLifetime = lifetime.CreateAsyncLifetime();

            // Templates are loaded synchronously in the constructor, so a broken template
            // directory shows a message box and resets the directory during construction.
            LoadTemplateProjects();
        }

        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc />
        public IReadOnlyList<ContextMenuItem> TemplateProjects
        {
            get
            {
                return _templateProjects;
            }

            private set
            {
                _templateProjects = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public Task OnRaise(EventPack<ProjectTemplateDirectoryUpdatedEventArgs> pack)
        {
            // Template directory updates are delivered on the UI thread, and every update rebuilds
            // the whole menu.
            return ReloadTemplateProjectsAsync();
        }

        /// <inheritdoc />
        protected override ValueTask FreeManagedResourcesAsync()
        {
            // Disposing the nested lifetime also releases the commands created for the current
            // menu items.
            return _menuItemCommandsLifetime.DisposeAsync();
        }

        /// <summary>
        /// Загружает список шаблонов проекта.
        /// </summary>
        private void LoadTemplateProjects()
        {
            // The directory is read outside the try block, so a failure in the directory manager
            // is not caught and does not trigger the reset to the default directory.
            var templateDirectory = _projectTemplateDirectoryManager.GetProjectTemplateDirectory();

            // The manager gives an empty path when no template directory exists, as the template
            // list reactor reads it: there are no templates then.
            if (string.IsNullOrWhiteSpace(templateDirectory))
            {
                TemplateProjects = Array.Empty<ContextMenuItem>();
                return;
            }

            try
            {
                TemplateProjects = GetTemplateProjects(templateDirectory);
            }
            catch (Exception exception)
            {
                ShowFailedToGetProjectTemplates(exception);

                // The list is cleared before the reset, so the menu is empty rather than holding
                // commands tied to a directory that failed.
                TemplateProjects = Array.Empty<ContextMenuItem>();

                // Если не удалось получить шаблоны проекта из указанной пользователем директории, то нужно
                // сбросить в значение по умолчанию. Без сброса будет невозможно открыть раздел параметров
                // с указанием директории шаблонов (при открытии будет заново происходить загрузка шаблонов
                // и молча падать), и исправить неверные параметры директории. Потребуется ручное редактирование
                // файла параметров пользователя, что крайне неудобно.
                _projectTemplateDirectoryManager.SetDefaultProjectTemplateDirectory();
            }
        }

        /// <summary>
        /// Shows the warning that the templates could not be read, with the reason. The message
        /// box's types are met only here, when the warning shows.
        /// </summary>
        private void ShowFailedToGetProjectTemplates(Exception exception)
        {
            _modalWindowService.ShowMessageBox(
                Strings.FailedToGetProjectTemplatesDueToTheReason(exception.Message),
                Strings.FailedToGetProjectTemplates,
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }

        /// <summary>
        /// Перегружает контекстное меню с шаблонами проекта.
        /// </summary>
        private async Task ReloadTemplateProjectsAsync()
        {
            // Commands from the previous menu belong to the old nested lifetime, so it is disposed
            // before a fresh lifetime is created for the new items.
            await _menuItemCommandsLifetime.DisposeAsync().ConfigureAwait(true);

            _menuItemCommandsLifetime = _lifetime.CreateAsyncLifetime();

            // New items are created in the new lifetime, because CreateTemplateProjectItem reads
            // _menuItemCommandsLifetime.
            LoadTemplateProjects();
        }

        /// <summary>
        /// Возвращает список элементов пунктов подменю с шаблонами проекта.
        /// </summary>
        /// <param name="templateDirectory">Путь до директории шаблонов проекта.</param>
        /// <returns>Список элементов меню с шаблонами проекта.</returns>
        [Localizable(false)]
        private List<ContextMenuItem> GetTemplateProjects(string templateDirectory)
        {
            var menuItems = new List<ContextMenuItem>();
            // All nested subdirectories are scanned at every depth, not only the immediate
            // children of the template directory.
            var projectDirectories = Directory.EnumerateDirectories(
                templateDirectory,
                "*",
                SearchOption.AllDirectories);

            foreach (var projectDirectory in projectDirectories)
            {
                // A folder becomes a template only if it directly holds exactly one .repository
                // file; folders with none or several are skipped.
                if (TryGetSingleProjectFile(projectDirectory, out var projectFile))
                {
                    menuItems.Add(CreateTemplateProjectItem(projectFile));
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Создаёт новый экземпляр <see cref="ContextMenuItem"/> на основе заданного файла проекта.
        /// </summary>
        /// <param name="templateProjectFilePath">Путь к файлу проекта, используемого в качестве шаблона.</param>
        /// <returns>Элемент меню с шаблоном проекта.</returns>
        private ContextMenuItem CreateTemplateProjectItem(string templateProjectFilePath)
        {
            // The menu caption is the file name without extension, so two templates with the same
            // file name in different folders get identical captions.
            var templateProjectName = Path.GetFileNameWithoutExtension(templateProjectFilePath);

            // The command is tied to the current menu lifetime and is disposed on the next reload.
            var newProjectFromTemplateCommand = _newProjectFromTemplateCommandFactory.Create(
                _menuItemCommandsLifetime,
                new ProjectConfiguration(
                    openExisting: true,
                    fullPath: templateProjectFilePath,
                    isReadOnly: false));

            return new ContextMenuItem(templateProjectName, newProjectFromTemplateCommand);
        }

        /// <summary>
        /// Пытается определить, содержит ли папка файл, однозначно являющийся файлом проекта.
        /// </summary>
        /// <param name="folder">Путь к проверяемой папке.</param>
        /// <param name="projectFilePath">
        /// Файл проекта, содержащийся в папке, на основании которого осуществляется создание нового
        /// проекта на основе шаблона.
        /// </param>
        /// <returns>Результат проверки папки на наличие файла проекта.</returns>
        [Localizable(false)]
        private static bool TryGetSingleProjectFile(string folder, [MaybeNullWhen(false)] out string projectFilePath)
        {
            var files = Directory.GetFiles(folder, "*.repository", SearchOption.TopDirectoryOnly);
            // Zero or several matching files both count as "no single project", so ambiguous
            // folders never produce a menu item.
            if (files.Length is 1)
            {
                projectFilePath = files[0];
                return true;
            }

            projectFilePath = null;
            return false;
        }

        /// <summary>
        /// Возникает при изменении значения свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства, значение которого изменилось.</param>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
