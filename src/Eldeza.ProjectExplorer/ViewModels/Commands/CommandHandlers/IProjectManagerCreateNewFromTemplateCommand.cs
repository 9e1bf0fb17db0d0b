using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;

/// <summary>
/// Creates a new project from the template project it was made for.
/// </summary>
public interface IProjectManagerCreateNewFromTemplateCommand
{
	Task ExecuteCommandAsync();
}
