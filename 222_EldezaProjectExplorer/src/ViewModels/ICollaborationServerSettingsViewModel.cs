namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The collaboration server a new project is kept on, and its project there.
/// </summary>
public interface ICollaborationServerSettingsViewModel
{
    /// <summary>
    /// The server's address.
    /// </summary>
    string ServerUrl { get; }

    /// <summary>
    /// The project's name on the server.
    /// </summary>
    string RemoteProjectName { get; }

    /// <summary>
    /// Whether the project is created on the server, rather than taken from the ones it holds.
    /// </summary>
    bool CreateNewCollaborationProject { get; }
}
