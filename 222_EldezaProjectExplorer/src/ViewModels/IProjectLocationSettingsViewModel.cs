namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The folder and name of a new project, and the template project it is made from.
/// </summary>
public interface IProjectLocationSettingsViewModel
{
    /// <summary>
    /// The project's name.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The folder the project is created in.
    /// </summary>
    string? Path { get; }

    /// <summary>
    /// The template project's file; null for an empty project.
    /// </summary>
    string? ProjectTemplateFullPath { get; }
}
