using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;

/// <summary>
/// Runs the project manager's new-project dialog and creates the project.
/// </summary>
public interface IProjectManagerCreateNewCommand
{
	Task ExecuteCommandAsync();
}
