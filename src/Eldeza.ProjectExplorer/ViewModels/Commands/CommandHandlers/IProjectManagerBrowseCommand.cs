using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;

/// <summary>
/// Runs the project manager's open-file dialog and opens the chosen project.
/// </summary>
public interface IProjectManagerBrowseCommand
{
	Task ExecuteCommandAsync();
}
