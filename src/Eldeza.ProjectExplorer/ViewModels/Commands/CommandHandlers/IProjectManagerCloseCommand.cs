using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;

/// <summary>
/// Closes the project open in the project manager.
/// </summary>
public interface IProjectManagerCloseCommand
{
	Task ExecuteCommandAsync();
}
