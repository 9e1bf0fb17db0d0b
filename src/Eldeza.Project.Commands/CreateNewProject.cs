/*
 * Supplies the two steps that OpenProjectBase.ExecuteAsync repeats. GetProjectConfiguration builds
 * a fresh view model inside a nested lifetime and shows the create window, and OpenProjectAsync
 * hands a confirmed configuration to the injected creator. ExecuteCommandAsync only starts that
 * loop, so a failed creation shows its message under the FailedToCreateProject title and then the
 * window opens again.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ProjectExplorer.Views;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.Project.Commands.Extensions;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.Project.Commands;

/// <summary>
/// New-project command: shows the create dialog and hands the resulting configuration to the
/// new-project creator, retrying on failure.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[LogCalls]
internal sealed class CreateNewProject : OpenProjectBase, IProjectManagerCreateNewCommand
{
    /// <summary>
    /// Parent lifetime from which each dialog run gets its own nested lifetime.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly IFactory<ICreateNewProjectViewModel> _createNewProjectViewModelFactory;
    private readonly INewProjectCreator _newProjectCreator;

    public CreateNewProject(
        ILifetime lifetime,
        IFactory<ICreateNewProjectViewModel> createNewProjectViewModelFactory,
        INewProjectCreator newProjectCreator,
        IModalWindowService modalWindowService)
        : base(modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(createNewProjectViewModelFactory, nameof(createNewProjectViewModelFactory));
        Guard.ThrowIf.Argument.IsNull(newProjectCreator, nameof(newProjectCreator));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _lifetime = lifetime;
        _createNewProjectViewModelFactory = createNewProjectViewModelFactory;
        _newProjectCreator = newProjectCreator;
    }

    /// <summary>
    /// Each retry builds a new window and view model, so nothing typed in a failed attempt carries
    /// over.
    /// </summary>
    public Task ExecuteCommandAsync()
    {
        return ExecuteAsync();
    }

    protected override string ErrorMessageTitle => Strings.FailedToCreateProject;

    protected override IProjectConfiguration? GetProjectConfiguration()
    {
        using INestedLifetime fileLifetime = _lifetime.CreateLifetime();
        // The view model lives in the nested lifetime, which the using disposes only after the
        // return expression has read its configuration.
        var viewModel = _createNewProjectViewModelFactory.Create(fileLifetime);
        CreateNewProjectWindow window = new(viewModel);
        // Only a true dialog result yields a configuration; cancel or close returns null, which
        // stops the base retry loop.
        return ModalWindowService.ShowDialogOnOwner(window) == true ? viewModel.GetProjectConfiguration() : null;
    }

    protected override Task<ProjectManipulationResult> OpenProjectAsync(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

        // The result is returned unchanged so the base loop decides between stopping and prompting
        // again.
        return _newProjectCreator.CreateProjectAsync(projectConfiguration);
    }
}
