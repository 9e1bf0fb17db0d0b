using Eldeza.Core.Container.ProjectScope;
using Eldeza.ProjectExplorer.ViewModels;

namespace Eldeza.Project.Commands.Extensions;

/// <summary>
/// Reads the project the new-project dialog describes.
/// </summary>
internal static class CreateNewProjectViewModelExtensions
{
    /// <summary>
    /// A new project in the chosen folder under the chosen name, made from the template when one
    /// was given, and kept on the collaboration server when one is used.
    /// </summary>
    public static IProjectConfiguration GetProjectConfiguration(this ICreateNewProjectViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

        var location = viewModel.ProjectLocationSettingsViewModel;
        var server = viewModel.CollaborationServerSettingsViewModel;
        var collaborationProjectConfiguration = viewModel.UseCollaborationServer
            ? new CollaborationProjectConfiguration(server.CreateNewCollaborationProject, server.ServerUrl, server.RemoteProjectName)
            : null;
        var templateProjectLocation = location.ProjectTemplateFullPath is null ? null : new ProjectLocation(location.ProjectTemplateFullPath);
        return new ProjectConfiguration(false, location.Path!, location.Name, false, collaborationProjectConfiguration, templateProjectLocation);
    }
}
