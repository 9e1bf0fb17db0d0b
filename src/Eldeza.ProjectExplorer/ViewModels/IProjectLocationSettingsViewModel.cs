using System.ComponentModel;
using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The folder and name of a new project, and the template project it is made from.
/// </summary>
public interface IProjectLocationSettingsViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The project's name.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// The folder the project is created in; setting it gives the project a name no folder in it holds.
    /// </summary>
    string? Path { get; set; }

    /// <summary>
    /// The template project's file; null for an empty project.
    /// </summary>
    string? ProjectTemplateFullPath { get; }

    /// <summary>
    /// The template project's file name; null for an empty project.
    /// </summary>
    string? ProjectTemplateFileName { get; }

    /// <summary>
    /// Whether the project is made from a template project.
    /// </summary>
    bool UseProjectTemplate { get; }

    /// <summary>
    /// Picks the folder in a folder selection dialog owned by the window given as the parameter.
    /// </summary>
    ICommand SelectFolderCommand { get; }

    /// <summary>
    /// Whether the folder and name make a project that can be created.
    /// </summary>
    bool AllSettingsCorrect { get; }

    /// <summary>
    /// What is wrong with the folder or the name; empty when the settings are correct.
    /// </summary>
    string ErrorText { get; }
}
