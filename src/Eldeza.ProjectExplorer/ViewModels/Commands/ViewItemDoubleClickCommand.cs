namespace Eldeza.ProjectExplorer.ViewModels.Commands;

using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Command to execute the appropriate action if a tree view item is double clicked.
/// </summary>
public sealed class ViewItemDoubleClickCommand : ICommand
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ViewItemDoubleClickCommand"/> class.
	/// </summary>
	/// <param name="viewItemClickHandler">
	/// <inheritdoc cref="_viewItemClickHandler" path="/summary"/>
	/// </param>
	internal ViewItemDoubleClickCommand(IConcurrentViewItemClickHandler viewItemClickHandler)
	{
		Guard.ThrowIf.Argument.IsNull(viewItemClickHandler);

		_viewItemClickHandler = viewItemClickHandler;
	}

	/// <summary>
	/// Determines if the command can execute. The command can always execute.
	/// </summary>
	/// <param name="parameter">The command parameter.</param>
	/// <returns>Always true.</returns>
	public bool CanExecute(object? parameter)
	{
		return true;
	}

	/// <summary>
	/// Executes the command.
	/// </summary>
	/// <param name="parameter">The command parameter.</param>
	public void Execute(object? parameter)
	{
		// A null parameter is ignored; any other non-ViewItem parameter throws an
		// InvalidCastException from the cast below.
		if (parameter == null)
		{
			return;
		}

		_viewItemClickHandler.Execute((ViewItem)parameter);
	}

	/// <inheritdoc />
	public event EventHandler? CanExecuteChanged { add { } remove { } }

	/// <summary>
	/// The handler that executes the action for a clicked view item.
	/// </summary>
	private readonly IConcurrentViewItemClickHandler _viewItemClickHandler;
}
