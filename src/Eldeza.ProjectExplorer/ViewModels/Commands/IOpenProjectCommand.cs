using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// The command that opens one given project (a recent project of the explorer's list).
/// </summary>
public interface IOpenProjectCommand : ICommand
{
}
