/*
 * Builds a checkable, filterable tree of imported object descriptions and tracks their check
 * states. Each description becomes an ImportedObjectViewModel leaf. A leaf sits at the top level
 * or under category nodes that follow its Categories path, and missing categories are created. The
 * tree is given to a FilteringTreeProvider, and ImportedObjectsHierarchy exposes its filtered
 * view. AreAllItemsSelected sums up the leaves as a tri-state value and is raised again on any
 * leaf or filtered-view change, except during a bulk update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.ImportToProject.Visualization;

public class ImportedObjectsSelectionViewModel<T> :
	IImportedObjectsSelectionViewModel<T>,
	INotifyPropertyChanged
	where T : ImportedObjectDescription
{
	public ImportedObjectsSelectionViewModel(
		string               title,
		ConstantList<T>      productDescriptions)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productDescriptions.IsValid);
		Guard.ThrowIf.Argument.IsNull(title);
		Title = title;
		var filteringTreeProvider = new FilteringTreeProvider<HierarchyNodeViewModel>();
		FilterProvider = filteringTreeProvider;
		_importedObjects = GenerateComponentsByDescriptions(productDescriptions);
		_importedObjectsHierarchy = GenerateHierarchyTree(_importedObjects);
		filteringTreeProvider.SetTree(_importedObjectsHierarchy);
		// Flips the check state of the item the view put in SelectedItem, or does nothing when
		// there is none.
		ToggleCommand = new DelegateCommand(_ => { if (SelectedItem != null) { SelectedItem.IsChecked = !SelectedItem.IsChecked; } });
		((INotifyPropertyChanged)_importedObjectsHierarchy.FilteredObservableListView).PropertyChanged += InvalidateAllSelectionStatus;
	}

	public IIsCheckedProvider? SelectedItem { get; set; }
	public string Title { get; }
	public IReadOnlyList<HierarchyNodeViewModel> ImportedObjectsHierarchy => _importedObjectsHierarchy.FilteredObservableListView;
	public IFilterProvider FilterProvider { get; }
	public bool? AreAllItemsSelected
	{
		get
		{
			// Example: with three leaves of which two are checked, both flags are true and the
			// result is null. If all are checked the result is true. If none are checked, or there
			// are no leaves, it is false.
			var selected = _importedObjects.Any(static o => o.IsChecked);
			var notSelected = _importedObjects.Any(static o => o.IsChecked == false);
			if (selected && notSelected)
				return null;
			return selected;
		}
		set
		{
			if (value == null)
				return;
			// Suppresses one notification per leaf; a single notification follows the loop.
			_allSelectionInProgress = true;
			foreach (var component in _importedObjects)
			{
				component.IsChecked = value.Value;
			}
			_allSelectionInProgress = false;
			OnPropertyChanged(nameof(AreAllItemsSelected));
		}
	}

	/// <summary>
	/// Each read builds a new list, a snapshot of the current check states.
	/// </summary>
	public IEnumerable<T> SelectedImportedObjectsDescriptions =>
		_importedObjects.Where(static o => o.IsChecked).Select(static o => o.Description).ToList();
	public IEnumerable<T> NotSelectedImportedObjectsDescriptions =>
		_importedObjects.Where(static o => o.IsChecked == false).Select(static o => o.Description).ToList();
	public ICommand ToggleCommand { get; init; }

	public void SetItemsSelection(ReadOnlySet<T> items, bool isSelected)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);
		_allSelectionInProgress = true;
		foreach (var component in _importedObjects)
		{
			// Leaves whose description is not in the set keep their current state.
			if (items.Contains(component.Description))
				component.IsChecked = isSelected;
		}
		_allSelectionInProgress = false;
		OnPropertyChanged(nameof(AreAllItemsSelected));
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private ConstantList<ImportedObjectViewModel<T>> GenerateComponentsByDescriptions(
		ConstantList<T> productDescriptions)
	{
		return productDescriptions.ToConstantList(description => new ImportedObjectViewModel<T>(description.Name, description, _nodeComparer));
	}

	private ObservableFilteredSortedListStorage<HierarchyNodeViewModel> GenerateHierarchyTree(
		ConstantList<ImportedObjectViewModel<T>> components)
	{
		var result = new ObservableFilteredSortedListStorage<HierarchyNodeViewModel>(null, 4, _nodeComparer);
		foreach (var component in components)
		{
			// Lets any leaf property change refresh AreAllItemsSelected.
			component.PropertyChanged += InvalidateAllSelectionStatus;
			var categories = component.Description.Categories;
			if (categories == null || categories.IsEmpty())
			{
				result.Add(component);
			}
			else
			{
				var category = GetOrCreateCategory(result, categories);
				// Never null here, because the path is not empty.
				category?.AddItemAndSubscribe(component);
			} 
		}
		return result;
	}

	/// <summary>
	/// Returns the deepest category node for the path, reusing nodes whose names match and creating
	/// the rest. Returns null for an empty path.
	/// </summary>
	private HierarchyNodeViewModel? GetOrCreateCategory(
		ObservableFilteredSortedListStorage<HierarchyNodeViewModel> hierarchyTree,
		IReadOnlyList<CategoryName> categories)
	{
		if (categories.IsEmpty())
			return null;
		HierarchyNodeViewModel? category = null;
		Queue<HierarchyNodeViewModel> itemsSource = new();
		foreach (var node in hierarchyTree.NotFilteredListView)
		{
			itemsSource.Enqueue(node);
		}
		foreach (var categoryName in categories)
		{
			// A breadth-first search through the current frontier and all its descendants, not
			// only direct children, for a non-leaf node whose name equals the category name
			// ordinally.
			while (itemsSource.IsEmpty() == false)
			{
				var item = itemsSource.Dequeue();
				var items = item.Items;
				if (item.IsLeaf == false && item.Name.Text.Equals(categoryName.Name, StringComparison.Ordinal))
				{
					category = item;
					itemsSource.Clear();
					foreach (var node in items)
					{
						itemsSource.Enqueue(node);
					}
					break;
				}
				foreach (var node in items)
				{
					itemsSource.Enqueue(node);
				}
			}
			// No match was found. A new category is created under the current one, or at the top
			// level for the first name. Because the queue stays empty, every later name is also
			// created fresh. Example: for path [A, B], where A holds only leaves, A matches, no B
			// is found beneath it, and B is created inside A.
			if (itemsSource.IsEmpty())
			{
				var newCategory = new HierarchyNodeViewModel(categoryName.Name, _nodeComparer);
				if (category == null)
					hierarchyTree.Add(newCategory);
				else
					category.AddItemAndSubscribe(newCategory);
				category = newCategory;
			}
		}
		return category;
	}

	/// <summary>
	/// Ignores the property name, so any change outside a bulk update raises AreAllItemsSelected
	/// again.
	/// </summary>
	private void InvalidateAllSelectionStatus(object? sender, PropertyChangedEventArgs e)
	{
		if (_allSelectionInProgress == false)
			OnPropertyChanged(nameof(AreAllItemsSelected));
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	private bool _allSelectionInProgress;
	/// <summary>
	/// Set before the constructor body, which gives it to every leaf, category and the tree
	/// storage.
	/// </summary>
	private readonly Comparer<HierarchyNodeViewModel> _nodeComparer = new ImportedObjectComparer<HierarchyNodeViewModel>();
	private readonly ObservableFilteredSortedListStorage<HierarchyNodeViewModel> _importedObjectsHierarchy;
	private readonly ConstantList<ImportedObjectViewModel<T>> _importedObjects;
}
