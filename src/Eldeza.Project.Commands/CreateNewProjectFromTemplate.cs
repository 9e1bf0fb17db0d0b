/*
 * Creates a new project from a template. A view model built for the template's project file is
 * shown in a modal window, and the configuration it produces is passed to INewProjectCreator. It
 * fills in OpenProjectBase's hooks: a failed creation shows an error and reopens the window, while
 * cancelling ends the loop. A missing template file also ends the loop, after a message box and a
 * ProjectFileNotFoundEventArgs event.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Container;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ProjectExplorer.Views;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.Project.Commands.Extensions;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using ProjectCommandsStrings = Eldeza.Project.Commands.Resources.Strings;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.Project.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[LogCalls]
internal sealed class CreateNewProjectFromTemplate : OpenProjectBase, IProjectManagerCreateNewFromTemplateCommand
{
    private readonly ILifetime _lifetime;
    private readonly IFactory<string, ICreateNewProjectViewModel> _createNewProjectViewModelFactory;
    private readonly IProjectConfiguration _templateProjectConfiguration;
    private readonly INewProjectCreator _newProjectCreator;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public CreateNewProjectFromTemplate(
        ILifetime lifetime,
        IFactory<string, ICreateNewProjectViewModel> createNewProjectViewModelFactory,
        IProjectConfiguration templateProjectConfiguration,
        INewProjectCreator newProjectCreator,
        IConcurrentEventPublisher eventPublisher,
        IModalWindowService modalWindowService)
        : base(modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(createNewProjectViewModelFactory, nameof(createNewProjectViewModelFactory));
        Guard.ThrowIf.Argument.IsNull(templateProjectConfiguration, nameof(templateProjectConfiguration));
        Guard.ThrowIf.Argument.IsNull(newProjectCreator, nameof(newProjectCreator));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _lifetime = lifetime;
        _createNewProjectViewModelFactory = createNewProjectViewModelFactory;
        _templateProjectConfiguration = templateProjectConfiguration;
        _newProjectCreator = newProjectCreator;
        _eventPublisher = eventPublisher;
    }

    public Task ExecuteCommandAsync()
    {
        return ExecuteAsync();
    }

    protected override string ErrorMessageTitle => Strings.FailedToCreateProjectFromTemplate;

    protected override IProjectConfiguration? GetProjectConfiguration()
    {
        using INestedLifetime fileLifetime = _lifetime.CreateLifetime();
        // The nested lifetime above is disposed when this method returns on any path, so the view
        // model made inside it is only used within this call.
        IProjectLocation projectFileLocation = _templateProjectConfiguration.ProjectLocation;
        // The factory gets both the nested lifetime and the template project file's full path.
        var viewModel = _createNewProjectViewModelFactory.Create(fileLifetime, projectFileLocation.FullPath);
        CreateNewProjectWindow window = new(viewModel);
        // The view model is asked for a configuration only when the window returns true. That
        // configuration may itself be null. A false or null window result gives null.
        var projectConfiguration = ModalWindowService.ShowDialogOnOwner(window) == true ? viewModel.GetProjectConfiguration() : null;
        // The template file is checked only after the window closes. So if the user accepts but
        // the file has been deleted, the code falls through to the error path. Cancelling still
        // returns null at once.
        if (projectConfiguration is null || File.Exists(projectFileLocation.FullPath))
            return projectConfiguration;

        ModalWindowService.ShowMessageBox(
            ProjectCommandsStrings.RepositoryFileDoesNotExist(projectFileLocation.FullPath),
            ErrorMessageTitle);

        // The event is published with typeof(object) as its first argument. Returning null then
        // ends the base loop, so the window is not reopened for a missing template.
        _eventPublisher.Publish(typeof(object), new ProjectFileNotFoundEventArgs(projectFileLocation));
        return null;
    }

    protected override Task<ProjectManipulationResult> OpenProjectAsync(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

        // Creation may first create a remote collaboration project before the local one (see
        // NewProjectCreator).
        return _newProjectCreator.CreateProjectAsync(projectConfiguration);
    }
}
