using System.ComponentModel;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The export dialog's settings: where the new project a product is exported to goes.
/// </summary>
public interface IExportProductViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The folder and name of the new project; the folder starts at the user's default new-project folder.
    /// </summary>
    IProjectLocationSettingsViewModel ProjectLocationSettingsViewModel { get; }

    /// <summary>
    /// Whether the project location settings are correct.
    /// </summary>
    bool AllSettingsCorrect { get; }

    /// <summary>
    /// Keeps the chosen folder as the user's default new-project folder.
    /// </summary>
    void SaveDefaultUserSettings();
}
