using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

/// <summary>
/// The explorer's command that closes the open project; it can run only while a project is open.
/// </summary>
public interface ICloseProjectCommand : ICommand
{
	/// <summary>
	/// Tells the command whether a project is open.
	/// </summary>
	void SetIsProjectOpen(bool isOpen);
}
