/*
 * Lets the user pick one ".repository" file in a file dialog and opens it through the concurrent
 * project manager. It fills in the hooks of OpenProjectBase. GetProjectConfiguration supplies a
 * configuration, or null to stop. OpenProjectAsync does the open, and ErrorMessageTitle captions
 * the failure box. ExecuteCommandAsync only starts the base loop, so a failed open shows an error
 * and brings the file dialog back.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Ookii.Dialogs.Wpf;
using static Eldeza.DialogExtensions.VistaOpenFileDialogExtensions;
using ProjectCommandsStrings = Eldeza.Project.Commands.Resources.Strings;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.Project.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[LogCalls]
internal sealed class BrowseProject : OpenProjectBase, IProjectManagerBrowseCommand
{
    private readonly IConcurrentProjectManager _projectManager;

    public BrowseProject(IConcurrentProjectManager projectManager, IModalWindowService modalWindowService)
        : base(modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(projectManager, nameof(projectManager));

        _projectManager = projectManager;
    }

    public Task ExecuteCommandAsync()
    {
        return ExecuteAsync();
    }

    protected override string ErrorMessageTitle => Strings.FailedToOpenProject;

    protected override IProjectConfiguration? GetProjectConfiguration()
    {
        VistaOpenFileDialog fileDialog = new() { Multiselect = false, Filter = ProjectCommandsStrings.OpenFileDialogFilter(".repository") };
        // A dialog result of false or null (cancelled or closed) returns null, which ends the base
        // loop without any error message.
        if (ModalWindowService.ShowDialogOnOwner(fileDialog) != true)
            return null;

        var fileDescriptor = fileDialog.GetSelectedFileDescriptor();
        // A selected file that does not exist gets its own message box and a null return, so the
        // loop stops instead of reopening the file dialog.
        if (!fileDescriptor.FileExists)
        {
            ModalWindowService.ShowMessageBox(
                ProjectCommandsStrings.RepositoryFileWithExtensionIsRequired(".repository"),
                ProjectCommandsStrings.UnableToOpenProject);
            return null;
        }

        // The configuration is built from the selected file's path.
        return new ProjectConfiguration(true, fileDescriptor.Path);
    }

    protected override Task<ProjectManipulationResult> OpenProjectAsync(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

        // A failed result from the manager is shown by the base loop under ErrorMessageTitle, and
        // then the file dialog is shown again.
        return _projectManager.OpenAsync(projectConfiguration);
    }
}
