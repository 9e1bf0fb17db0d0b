using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// The explorer's command that creates a new project.
/// </summary>
public interface INewProjectCommand : ICommand
{
}
