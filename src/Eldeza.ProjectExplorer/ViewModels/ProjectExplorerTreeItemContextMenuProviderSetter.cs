/*
 * Attaches the injected context menu provider to the project explorer view model while this
 * instance lives. The constructor installs the provider and Dispose sets it back to null.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ProjectExplorerTreeItemContextMenuProviderSetter : IDisposable
{
	private readonly IConcurrentProjectExplorerViewModel _projectExplorerViewModel;

	public ProjectExplorerTreeItemContextMenuProviderSetter(
		IConcurrentProjectExplorerViewModel projectExplorerViewModel,
		IContextMenuProvider<IProjectExplorerTreeItem> projectExplorerContextMenuProvider)
	{
		Guard.ThrowIf.Argument.IsNull(projectExplorerViewModel);
		Guard.ThrowIf.Argument.IsNull(projectExplorerContextMenuProvider);

		_projectExplorerViewModel = projectExplorerViewModel;

		// The provider is assigned inside the constructor, so resolving this class is what
		// installs the context menu.
		_projectExplorerViewModel.ContextMenuProvider = projectExplorerContextMenuProvider;
	}

	public void Dispose()
	{
		_projectExplorerViewModel.ContextMenuProvider = null;
	}
}
