namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Container;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Infrastructure.Model.UserData;
    using Eldeza.ProjectExplorer.Resources;
    using Eldeza.ProjectExplorer.UserData;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <inheritdoc cref="ICreateNewProjectViewModel"/>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CreateNewProjectViewModel : ICreateNewProjectViewModel
    {
        /// <summary>
        /// Диспетчер пользовательских настроек.
        /// </summary>
        private readonly IConcurrentUserDataManager _userDataManager;

        /// <summary>
        /// Провайдер пути директории, в которой создаётся проект, по умолчанию.
        /// </summary>
        private readonly IFallbackNewProjectDirectoryProvider _fallbackNewProjectDirectoryProvider;

        /// <summary>
        /// Использовать сервер совместной работы?
        /// </summary>
        private bool _useCollaborationServer;

        /// <summary>
        /// Настройки сервера совместной работы проинициализированы?
        /// </summary>
        private bool _collaborationSettingsInitialized;

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="CreateNewProjectViewModel"/> класса.
        /// </summary>
        /// <param name="lifetime">Рабочий контейнер.</param>
        /// <param name="userDataManager">Диспетчер пользовательских настроек.</param>
        /// <param name="fallbackNewProjectDirectoryProvider">
        /// Провайдер пути директории, в которой создаётся проект, по умолчанию.
        /// </param>
        /// <param name="projectLocationSettingsViewModelFactory">
        /// Фабрика представлений модели настроек местоположения проекта.
        /// </param>
        /// <param name="collaborationServerSettingsViewModelFactory">
        /// Фабрика представлений модели настроек сервера совместной работы.
        /// </param>
        /// <param name="projectTemplatePath">
        /// Полный путь до файла проекта, по которому будет создан
        /// новый проект на основе шаблона; <see langword="null"/> - для создания пустого проекта.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="lifetime"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="userDataManager"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="fallbackNewProjectDirectoryProvider"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="collaborationServerSettingsViewModelFactory"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="projectLocationSettingsViewModelFactory"/> равен <see langword="null"/>.
        /// </exception>
        public CreateNewProjectViewModel(
            ILifetime lifetime,
            IConcurrentUserDataManager userDataManager,
            IFallbackNewProjectDirectoryProvider fallbackNewProjectDirectoryProvider,
            IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel> projectLocationSettingsViewModelFactory,
            IFactory<Func<string>, ICollaborationServerSettingsViewModel> collaborationServerSettingsViewModelFactory,
            string? projectTemplatePath = null)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(userDataManager);
            Guard.ThrowIf.Argument.IsNull(fallbackNewProjectDirectoryProvider);
            Guard.ThrowIf.Argument.IsNull(collaborationServerSettingsViewModelFactory);
            Guard.ThrowIf.Argument.IsNull(projectLocationSettingsViewModelFactory);

            _userDataManager = userDataManager;
            _fallbackNewProjectDirectoryProvider = fallbackNewProjectDirectoryProvider;

            // The default project name comes from resources; the template path is null when an
            // empty project is being created.
            ProjectLocationSettingsViewModel = projectLocationSettingsViewModelFactory.Create(
                lifetime,
                new ProjectNameProvider(Strings.NewProjectName),
                projectTemplatePath);

            // The name is passed as a delegate so the collaboration settings always read the
            // current project name rather than a copy taken at construction.
            CollaborationServerSettingsViewModel = collaborationServerSettingsViewModelFactory.Create(
                lifetime,
                () => ProjectLocationSettingsViewModel.Name);

            SubscribeOnProjectLocationNameChanged();
            SubscribeOnAllSettingsCorrect();

            // Subscriptions are made before the path is set, so the path assignment can already
            // raise AllSettingsCorrect notifications.
            InitializeProjectPathSettings();
        }

        /// <inheritdoc />
        public IProjectLocationSettingsViewModel ProjectLocationSettingsViewModel { get; }

        /// <inheritdoc />
        public ICollaborationServerSettingsViewModel CollaborationServerSettingsViewModel { get; }

        /// <inheritdoc />
        public bool UseCollaborationServer
        {
            get
            {
                return _useCollaborationServer;
            }

            set
            {
                _useCollaborationServer = value;

                // Collaboration settings are filled in only the first time the server is switched
                // on; switching it off and on again keeps whatever the user entered.
                if (_useCollaborationServer && !_collaborationSettingsInitialized)
                {
                    // Начиная с этого момента насильно настраиваем параметры сервера совместной работы при создании нового проекта.
                    // Данная настройка предусмотрена техническими требованиями, чтобы не создавать много обращений к
                    // БД сервера совместной работы при инициализации окна создания нового проекта.
                    _collaborationSettingsInitialized = true;

                    InitializeCollaborationSettings();
                }

                OnPropertyChanged();
                // AllSettingsCorrect depends on UseCollaborationServer, so it is notified whenever
                // the flag changes.
                OnPropertyChanged(nameof(AllSettingsCorrect));
            }
        }

        /// <inheritdoc />
        public bool AllSettingsCorrect
        {
            get
            {
                if (!ProjectLocationSettingsViewModel.AllSettingsCorrect)
                {
                    return false;
                }

                // The collaboration settings are validated only when the server is in use.
                if (UseCollaborationServer && !CollaborationServerSettingsViewModel.AllSettingsCorrect)
                {
                    return false;
                }

                return true;
            }
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc />
        public void SaveDefaultUserSettings()
        {
            // A blank path is not saved, so a whitespace path never overwrites the stored default.
            if (!string.IsNullOrWhiteSpace(ProjectLocationSettingsViewModel.Path))
            {
                _userDataManager.SetDefaultNewProjectDirectory(ProjectLocationSettingsViewModel.Path);
            }

            if (UseCollaborationServer)
            {
                // The server URL is saved only when collaboration is on, leaving the stored URL
                // untouched otherwise.
                _userDataManager.SetDefaultServerUrl(CollaborationServerSettingsViewModel.ServerUrl);
            }
        }

        /// <summary>
        /// Инициализирует настройки сервера совместной работы.
        /// </summary>
        private void InitializeCollaborationSettings()
        {
            CollaborationServerSettingsViewModel.ServerUrl = _userDataManager.GetDefaultServerUrl();
            CollaborationServerSettingsViewModel.RemoteProjectName = ProjectLocationSettingsViewModel.Name;
        }

        /// <summary>
        /// Инициализирует настройки пути к папке нового проекта.
        /// </summary>
        private void InitializeProjectPathSettings()
        {
            var defaultProjectDirectory = _userDataManager.GetDefaultNewProjectDirectory();
            // A missing or blank saved directory falls back to the provider, which returns the
            // user's Documents folder.
            defaultProjectDirectory = string.IsNullOrWhiteSpace(defaultProjectDirectory)
                ? _fallbackNewProjectDirectoryProvider.Provide()
                : defaultProjectDirectory;

            ProjectLocationSettingsViewModel.Path = defaultProjectDirectory;
        }

        /// <summary>
        /// Подписывается на событие изменения имени проекта.
        /// </summary>
        private void SubscribeOnProjectLocationNameChanged()
        {
            ProjectLocationSettingsViewModel.PropertyChanged += (_, args) =>
            {
                Guard.ThrowIf.Argument.IsNull(args);
                if (!string.Equals(args.PropertyName, nameof(ProjectLocationSettingsViewModel.Name), StringComparison.Ordinal))
                {
                    return;
                }

                // The remote name follows the local name only when a new collaboration project is
                // created; with an existing remote project the name is kept.
                if (CollaborationServerSettingsViewModel.CreateNewCollaborationProject)
                {
                    CollaborationServerSettingsViewModel.RemoteProjectName = ProjectLocationSettingsViewModel.Name;
                }
            };
        }

        /// <summary>
        /// Подписывается на событие изменения признака корректности всех настроек.
        /// </summary>
        private void SubscribeOnAllSettingsCorrect()
        {
            CollaborationServerSettingsViewModel.PropertyChanged += (_, args) =>
            {
                Guard.ThrowIf.Argument.IsNull(args);
                // Only AllSettingsCorrect changes from the child models are forwarded, as this
                // model's own AllSettingsCorrect.
                if (!string.Equals(args.PropertyName, nameof(AllSettingsCorrect), StringComparison.Ordinal))
                {
                    return;
                }

                OnPropertyChanged(nameof(AllSettingsCorrect));
            };

            ProjectLocationSettingsViewModel.PropertyChanged += (_, args) =>
            {
                Guard.ThrowIf.Argument.IsNull(args);
                if (!string.Equals(args.PropertyName, nameof(AllSettingsCorrect), StringComparison.Ordinal))
                {
                    return;
                }

                OnPropertyChanged(nameof(AllSettingsCorrect));
            };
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
