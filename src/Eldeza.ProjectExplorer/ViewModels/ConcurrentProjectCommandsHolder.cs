/*
 * Holds the new, close and browse project commands for the application lifetime scope and keeps
 * the close command's project-open state current. Each pack of project lifetime events is reduced
 * to its last event: a non-null ProjectLocation means a project is open.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Project;
using Prisarix.Common.Guard;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using System.Linq;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// One instance per application lifetime scope, so every consumer shares the same command objects.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProjectCommandsHolder : IConcurrentProjectCommandsHolder,
	IConcurrentEventSubscriber<IConcurrentProjectManager, ProjectLifetimeChangedEventArgs, IStraightPublishStrategy,
		IUIThreadRaiseExecutorStrategy>
{
	public ConcurrentProjectCommandsHolder(
		INewProjectCommand newProjectCommand,
		ICloseProjectCommand closeProjectCommand,
		IBrowseProjectCommand openProjectCommand)
	{
		ThrowIf.Argument.IsNull(newProjectCommand, nameof(newProjectCommand));
		ThrowIf.Argument.IsNull(closeProjectCommand, nameof(closeProjectCommand));
		ThrowIf.Argument.IsNull(openProjectCommand, nameof(openProjectCommand));

		NewProjectCommand = newProjectCommand;
		CloseProjectCommand = closeProjectCommand;
		OpenProjectCommand = openProjectCommand;
	}

	public INewProjectCommand NewProjectCommand { get; }

	public ICloseProjectCommand CloseProjectCommand { get; }

	public IBrowseProjectCommand OpenProjectCommand { get; }

	public Task OnRaise(EventPack<ProjectLifetimeChangedEventArgs> pack)
	{
		ThrowIf.Argument.IsNull(pack, nameof(pack));

		// Earlier events in the pack are discarded; a null location marks the project as closed.
		bool isProjectOpen = pack.Last().EventArgs.ProjectLocation is not null;
		CloseProjectCommand.SetIsProjectOpen(isProjectOpen);
		return Task.CompletedTask;
	}
}
