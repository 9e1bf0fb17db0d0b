namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Infrastructure.Model.UserData;
    using Eldeza.ProjectExplorer.UserData;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <inheritdoc cref="IExportProductViewModel"/>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ExportProductViewModel : IExportProductViewModel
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
        /// Инициализирует новый экземпляр <see cref="ExportProductViewModel"/> класса.
        /// </summary>
        /// <param name="userDataManager">Диспетчер пользовательских настроек.</param>
        /// <param name="fallbackNewProjectDirectoryProvider">
        /// Провайдер пути директории, в которой создаётся проект, по умолчанию.
        /// </param>
        /// <param name="projectLocationSettingsViewModel">Модель представления настроек местоположения проекта.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="projectLocationSettingsViewModel"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="fallbackNewProjectDirectoryProvider"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="userDataManager"/> равен <see langword="null"/>.
        /// </exception>
        public ExportProductViewModel(
            IConcurrentUserDataManager userDataManager,
            IFallbackNewProjectDirectoryProvider fallbackNewProjectDirectoryProvider,
            IProjectLocationSettingsViewModel projectLocationSettingsViewModel)
        {
            // The location model is supplied by the caller rather than built here, unlike the
            // new-project dialog.
            Guard.ThrowIf.Argument.IsNull(projectLocationSettingsViewModel);
            Guard.ThrowIf.Argument.IsNull(fallbackNewProjectDirectoryProvider);
            Guard.ThrowIf.Argument.IsNull(userDataManager);

            ProjectLocationSettingsViewModel = projectLocationSettingsViewModel;
            _userDataManager = userDataManager;
            _fallbackNewProjectDirectoryProvider = fallbackNewProjectDirectoryProvider;

            SubscribeOnAllSettingsCorrect();

            InitializeProjectPathSettings();
        }

        /// <inheritdoc />
        public IProjectLocationSettingsViewModel ProjectLocationSettingsViewModel { get; }

        /// <inheritdoc />
        public bool AllSettingsCorrect
        {
            get
            {
                return ProjectLocationSettingsViewModel.AllSettingsCorrect;
            }
        }

        /// <inheritdoc />
        public void SaveDefaultUserSettings()
        {
            if (!string.IsNullOrWhiteSpace(ProjectLocationSettingsViewModel.Path))
            {
                _userDataManager.SetDefaultNewProjectDirectory(ProjectLocationSettingsViewModel.Path);
            }
        }

        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Инициализирует настройки пути к папке нового проекта.
        /// </summary>
        private void InitializeProjectPathSettings()
        {
            var defaultProjectDirectory = _userDataManager.GetDefaultNewProjectDirectory();
            // An empty or whitespace saved directory falls back to the Documents folder, as in the
            // new-project dialog.
            defaultProjectDirectory = string.IsNullOrWhiteSpace(defaultProjectDirectory)
                ? _fallbackNewProjectDirectoryProvider.Provide()
                : defaultProjectDirectory;

            ProjectLocationSettingsViewModel.Path = defaultProjectDirectory;
        }

        /// <summary>
        /// Подписывается на событие изменения признака корректности всех настроек.
        /// </summary>
        private void SubscribeOnAllSettingsCorrect()
        {
            ProjectLocationSettingsViewModel.PropertyChanged += (_, args) =>
            {
                Guard.ThrowIf.Argument.IsNull(args);
                // Only the child's AllSettingsCorrect change is forwarded, because this model's
                // validity equals the child's.
                if (!string.Equals(args.PropertyName, nameof(ProjectLocationSettingsViewModel.AllSettingsCorrect), StringComparison.Ordinal))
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
