/*
 * Base for project-manager commands. Execute runs a subclass's inner task only after claiming the
 * shared busy indicator and releases it when that task ends. CanExecute ignores its parameter and
 * asks the subclass.
 */
namespace Eldeza.ProjectExplorer.ViewModels.Commands;

using System.Windows.Input;
using Eldeza.Project;
using Prisarix.Scaffolding;

internal abstract class ProjectManagerDialogCommandBase : Disposable, ICommand
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ProjectManagerDialogCommandBase"/> class.
	/// </summary>
	/// <param name="projectManagerBusyIndicator">
	/// <inheritdoc cref="_projectManagerBusyIndicator" path="/summary"/>
	/// </param>
	protected ProjectManagerDialogCommandBase(IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator)
	{
		Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator);

		_projectManagerBusyIndicator = projectManagerBusyIndicator;
	}

	public bool CanExecute(object? parameter)
	{
		return CanExecute();
	}

	public event EventHandler? CanExecuteChanged;

	public async void Execute(object? parameter)
	{
		// When another operation holds the indicator, the request is dropped silently rather than
		// queued.
		if (!_projectManagerBusyIndicator.TrySetProjectManagerBusy(out var busyToken))
		{
			return;
		}

		using (busyToken)
		{
			// The using disposes the token even if the inner task throws. ConfigureAwait(false)
			// lets that release run off the original context.
			await ExecuteInnerCommand().ConfigureAwait(false);
		}
	}

	protected void RaiseCanExecuteChanged(object? sender, EventArgs eventArgs)
	{
		Guard.ThrowIf.Argument.IsNull(eventArgs);

		CanExecuteChanged?.Invoke(sender, eventArgs);
	}

	protected abstract bool CanExecute();

	protected abstract Task ExecuteInnerCommand();

	private readonly IConcurrentProjectManagerBusyIndicator _projectManagerBusyIndicator;
}
