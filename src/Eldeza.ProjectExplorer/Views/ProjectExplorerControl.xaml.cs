/*
 * Keeps the project tree and the project explorer view model in sync in both directions. When the
 * user changes the tree selection, the selected item's type decides whether its id goes to the
 * view model as a product or as a view, and any other item resets the selection. When the view
 * model raises OnItemSelected, the tree reselects that item, brings it into view only while
 * RepositoryItem is set, and scrolls back to the left edge.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows.Controls;
using System.Windows;
using Prisarix.Common.Guard;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.Extensions;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Элемент управления оболочки окна проводника проекта.
/// </summary>
[SuppressMessage("Maintainability", "CA1506")]
public sealed partial class ProjectExplorerControl : UserControl
{
	private readonly IConcurrentProjectExplorerViewModel _viewModel;

	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="ProjectExplorerControl"/>.
	/// </summary>
	/// <param name="projectExplorerViewModelProvider">Поставщик модели представления проводника проекта.</param>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="projectExplorerViewModelProvider"/> содержит пустую ссылку.</exception>
	public ProjectExplorerControl(IConcurrentProjectExplorerViewModelProvider projectExplorerViewModelProvider)
	{
		Guard.ThrowIf.Argument.IsNull(projectExplorerViewModelProvider);

		_viewModel = projectExplorerViewModelProvider.ProjectExplorerViewModel;
		_viewModel.OnItemSelected += OnItemSelected;

		DataContext = _viewModel;
		InitializeComponent();
	}

	private void OnProjectTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
	{
		SetSelectedItem((MultiSelectTreeView)sender);
	}

	private void SetSelectedItem(MultiSelectTreeView projectTree)
	{
		if (DataContext is not IConcurrentProjectExplorerViewModel vm)
		{
			return;
		}

		object selectedItem = projectTree.SelectedItemEx;
		switch (selectedItem)
		{
			// ProductItem and DocumentationProjectItem are handled alike, since both pass their Id
			// to SetSelectedProduct.
			case ProductItem prj:
			{
				vm.SetSelectedProduct(prj.Id);
				return;
			}
			case DocumentationProjectItem prj:
			{
				vm.SetSelectedProduct(prj.Id);
				return;
			}
			case ViewItem view:
			{
				vm.SetSelectedView(view.Id);
				return;
			}
		}

		// Reached when the selection is null or of any type not matched above.
		vm.ResetSelectedItem();
	}

	[SuppressMessage("Maintainability", "CA1502")]
	private void OnItemSelected(object? sender, SelectedItemInProjectTreeChangedEventArgs eventArgs)
	{
		Guard.ThrowIf.Field.IsNull(ProjectTree, nameof(ProjectTree));

		ITreeListBoxItem item = eventArgs.Item;
		ProjectTree.Reselect(new[] { item });

		if (_viewModel.RepositoryItem is not null)
		{
			ProjectTree.BringIntoView(item);
		}

		// By this point the selection has already changed, so this exception is thrown after
		// Reselect has run.
		if (!this.TryGetChildOfType(out ScrollViewer? treeScrollViewer))
		{
			throw new InvalidOperationException("Scroll viewer not found");
		}

		treeScrollViewer.ScrollToHorizontalOffset(0);
	}
}
