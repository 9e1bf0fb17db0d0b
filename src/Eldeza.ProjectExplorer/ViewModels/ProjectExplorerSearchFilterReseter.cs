/*
 * Subscribes to the project manager's project lifetime change events and clears the project
 * explorer view model's search filters each time one is raised. The strategy type arguments select
 * straight publishing and execution through the UI thread raise executor.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Project;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ProjectExplorerSearchFilterReseter
	: IConcurrentEventSubscriber<
		IConcurrentProjectManager,
		ProjectLifetimeChangedEventArgs,
		IStraightPublishStrategy,
		IUIThreadRaiseExecutorStrategy>
{
	private readonly IConcurrentProjectExplorerViewModelProvider _viewModelProvider;

	public ProjectExplorerSearchFilterReseter(
		IConcurrentProjectExplorerViewModelProvider viewModelProvider)
	{
		Guard.ThrowIf.Argument.IsNull(viewModelProvider);

		_viewModelProvider = viewModelProvider;
	}

	/// <summary>
	/// The event pack is not inspected, so any lifetime change resets the filters. The work is
	/// synchronous, so a completed task is returned.
	/// </summary>
	public Task OnRaise(EventPack<ProjectLifetimeChangedEventArgs> pack)
	{
		_viewModelProvider.ProjectExplorerViewModel.ResetSearchFilters();

		return Task.CompletedTask;
	}
}
