namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The new-project dialog's settings: where the project goes and, when used, its collaboration
/// server.
/// </summary>
public interface ICreateNewProjectViewModel
{
    /// <summary>
    /// The folder and name of the new project, and the template it is made from, if any.
    /// </summary>
    IProjectLocationSettingsViewModel ProjectLocationSettingsViewModel { get; }

    /// <summary>
    /// The collaboration server's settings, read only while <see cref="UseCollaborationServer"/> is set.
    /// </summary>
    ICollaborationServerSettingsViewModel CollaborationServerSettingsViewModel { get; }

    /// <summary>
    /// Whether the project is kept on a collaboration server.
    /// </summary>
    bool UseCollaborationServer { get; }
}
