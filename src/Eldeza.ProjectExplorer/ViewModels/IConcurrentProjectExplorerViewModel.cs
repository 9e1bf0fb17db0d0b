using System;
using System.Windows.Input;
using Eldeza.License;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The project explorer's view model: the open project's tree, its filter and context menu, the
/// selection in the tree, the project commands and the product structure of the selected product.
/// </summary>
public interface IConcurrentProjectExplorerViewModel
{
	/// <summary>
	/// Raised when the view model selects an item of the tree.
	/// </summary>
	event EventHandler<SelectedItemInProjectTreeChangedEventArgs> OnItemSelected;

	/// <summary>
	/// The open project's tree; <see langword="null"/> while no project is open.
	/// </summary>
	RepositoryItem RepositoryItem { get; set; }

	IContextMenuProvider ContextMenuProvider { get; set; }

	ICommand NewProjectCommand { get; }

	ICommand OpenProjectCommand { get; }

	ICommand CloseProjectCommand { get; }

	IConcurrentLastUsedProjectsViewModel LastUsedProjectViewModel { get; }

	IConcurrentTemplateProjectListViewModel TemplateProjectListViewModel { get; }

	IFilterProvider FilterProvider { get; }

	IConcurrentProductStructureProjectExplorerViewModel ProductStructureViewModel { get; set; }

	IConcurrentLicenseStatusProvider LicenseStatusProvider { get; }

	void SetSelectedProduct(ProductId productId);

	void SetSelectedView(ViewId viewId);

	/// <summary>
	/// Follows the given notifier's change sessions (<see langword="null"/>: none).
	/// </summary>
	void SetProjectTreeChangeSessionNotifier(IConcurrentProjectTreeChangeSessionNotifier changeSessionNotifier);

	void ResetSelectedItem();

	void ResetSearchFilters();
}
