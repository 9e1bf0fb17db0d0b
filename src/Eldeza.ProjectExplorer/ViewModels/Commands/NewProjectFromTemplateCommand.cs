/*
 * Creates a new project from one fixed template configuration supplied at construction.
 * Availability follows the AllRight license status, as in the sibling commands. Execution first
 * checks that the template's project file exists on disk. If it does not, a
 * ProjectFileNotFoundEventArgs event is published, an error message box is shown, and nothing else
 * happens. Otherwise a nested lifetime is created from the injected one, the factory builds the
 * create-from-template handler in it for the template configuration, and that handler is awaited
 * before the lifetime is disposed.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.License;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Eldeza.ProjectExplorer.Resources;
using System.IO;
using System.Windows;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NewProjectFromTemplateCommand : ProjectManagerDialogCommandBase, INewProjectFromTemplateCommand
{
    public NewProjectFromTemplateCommand(
        ILifetime lifetime,
        IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator,
        IConcurrentLicenseStatusProvider licenseStatusProvider,
        IProjectConfiguration templateProjectConfiguration,
        IFactory<IProjectConfiguration, IProjectManagerCreateNewFromTemplateCommand> projectManagerCommandFactory,
        IConcurrentEventPublisher eventPublisher,
        IModalWindowService modalWindowService
    )
        : base(projectManagerBusyIndicator)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator, nameof(projectManagerBusyIndicator));
        Guard.ThrowIf.Argument.IsNull(licenseStatusProvider, nameof(licenseStatusProvider));
        Guard.ThrowIf.Argument.IsNull(templateProjectConfiguration, nameof(templateProjectConfiguration));
        Guard.ThrowIf.Argument.IsNull(projectManagerCommandFactory, nameof(projectManagerCommandFactory));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _lifetime = lifetime;
        _licenseStatusProvider = licenseStatusProvider;
        _templateProjectConfiguration = templateProjectConfiguration;
        _projectManagerCommandFactory = projectManagerCommandFactory;
        _eventPublisher = eventPublisher;
        _modalWindowService = modalWindowService;
    }

    /// <summary>
    /// Like the other project commands, it requires an AllRight license status.
    /// </summary>
    protected override bool CanExecute() => _licenseStatusProvider.LicenseStatus == LicenseStatus.AllRight;

    protected override async Task ExecuteInnerCommand()
    {
        // This checks for the file itself. File.Exists returns false for a missing file, a null or
        // invalid path, or a path it cannot access, so all of those take the not-found branch.
        if (!File.Exists(_templateProjectConfiguration.ProjectLocation.FullPath))
        {
            // The event is published before the message box is shown, so subscribers are notified
            // first. typeof(object) is passed as the sender argument.
            _eventPublisher.Publish(typeof(object), new ProjectFileNotFoundEventArgs(_templateProjectConfiguration.ProjectLocation));
            _modalWindowService.ShowMessageBox(Strings.TemplateProjectFileNotFound, Strings.Error);
            return;
        }

        // The using declaration disposes the nested lifetime once per execution, after the awaited
        // handler completes or throws. Each run therefore gets its own lifetime for the
        // factory-built handler.
        using var nestedLifetime = _lifetime.CreateLifetime();
        await _projectManagerCommandFactory.Create(nestedLifetime, _templateProjectConfiguration).ExecuteCommandAsync().ConfigureAwait(false);
    }

    private readonly ILifetime _lifetime;
    private readonly IConcurrentLicenseStatusProvider _licenseStatusProvider;
    private readonly IProjectConfiguration _templateProjectConfiguration;
    private readonly IFactory<IProjectConfiguration, IProjectManagerCreateNewFromTemplateCommand> _projectManagerCommandFactory;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IModalWindowService _modalWindowService;
}
