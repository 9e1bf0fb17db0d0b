/*
 * Exposes closing the current project as a view-model command whose availability is set from
 * outside. Callers report open or closed through SetIsProjectOpen, and execution awaits the
 * injected close command handler.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CloseProjectCommand : ProjectManagerDialogCommandBase, ICloseProjectCommand
{
    public CloseProjectCommand(
        IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator,
        IProjectManagerCloseCommand projectManagerCommand)
        : base(projectManagerBusyIndicator)
    {
        Guard.ThrowIf.Argument.IsNull(projectManagerBusyIndicator, nameof(projectManagerBusyIndicator));
        Guard.ThrowIf.Argument.IsNull(projectManagerCommand, nameof(projectManagerCommand));

        _projectManagerCommand = projectManagerCommand;
    }

    /// <summary>
    /// Stores the flag that CanExecute returns and raises the can-execute change at once, so bound
    /// controls re-query after each call. Passing the same value twice still raises the event.
    /// </summary>
    public void SetIsProjectOpen(bool isOpen)
    {
        _isOpen = isOpen;
        RaiseCanExecuteChanged(this, EventArgs.Empty);
    }

    protected override bool CanExecute() => _isOpen;

    protected override async Task ExecuteInnerCommand()
    {
        await _projectManagerCommand.ExecuteCommandAsync().ConfigureAwait(false);
    }

    private readonly IProjectManagerCloseCommand _projectManagerCommand;

    /// <summary>
    /// This is false until SetIsProjectOpen(true) is called, so a new instance is not executable.
    /// </summary>
    private bool _isOpen;
}
