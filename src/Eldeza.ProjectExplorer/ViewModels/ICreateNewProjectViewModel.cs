using System.ComponentModel;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The new-project dialog's settings: where the project goes and, when used, its collaboration
/// server.
/// </summary>
public interface ICreateNewProjectViewModel : INotifyPropertyChanged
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
    /// Whether the project is kept on a collaboration server; setting it the first time fills the server's settings
    /// from the user's defaults.
    /// </summary>
    bool UseCollaborationServer { get; set; }

    /// <summary>
    /// Whether the location settings, and the server's when it is used, are correct.
    /// </summary>
    bool AllSettingsCorrect { get; }

    /// <summary>
    /// Keeps the chosen folder, and the server's address when a server is used, as the user's defaults.
    /// </summary>
    void SaveDefaultUserSettings();
}
