using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// The explorer's command that opens a project file chosen by the user.
/// </summary>
public interface IBrowseProjectCommand : ICommand
{
}
