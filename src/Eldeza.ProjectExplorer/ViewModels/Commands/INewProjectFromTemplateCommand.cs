using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// The command that creates a new project from one given template project.
/// </summary>
public interface INewProjectFromTemplateCommand : ICommand
{
}
