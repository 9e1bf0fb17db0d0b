using System.Collections.Generic;
using System.ComponentModel;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The collaboration server a new project is kept on, and its project there.
/// </summary>
public interface ICollaborationServerSettingsViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The server's address; setting it loads the list of the server's projects.
    /// </summary>
    string ServerUrl { get; set; }

    /// <summary>
    /// The project's name on the server.
    /// </summary>
    string RemoteProjectName { get; set; }

    /// <summary>
    /// Whether the project is created on the server, rather than taken from the ones it holds.
    /// </summary>
    bool CreateNewCollaborationProject { get; set; }

    /// <summary>
    /// Whether the server answered and the remote project can be created or taken.
    /// </summary>
    bool AllSettingsCorrect { get; }

    /// <summary>
    /// What is wrong with the server or the remote project; empty when the settings are correct.
    /// </summary>
    string ServerErrorText { get; }

    /// <summary>
    /// The projects the server holds.
    /// </summary>
    IReadOnlyList<string> RemoteServerProjects { get; }
}
