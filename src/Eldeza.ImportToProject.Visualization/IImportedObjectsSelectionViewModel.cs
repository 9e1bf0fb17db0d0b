using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ProductCategorization.Ui;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// What the imported objects selection window shows and what it hands back: the checked objects.
/// </summary>
public interface IImportedObjectsSelectionViewModel<out T>
	where T : ImportedObjectDescription
{
	IIsCheckedProvider? SelectedItem { get; set; }

	string Title { get; }

	IReadOnlyList<HierarchyNodeViewModel> ImportedObjectsHierarchy { get; }

	IFilterProvider FilterProvider { get; }

	/// <summary>
	/// Null when some objects are checked and some are not.
	/// </summary>
	bool? AreAllItemsSelected { get; set; }

	IEnumerable<T> SelectedImportedObjectsDescriptions { get; }

	ICommand ToggleCommand { get; }
}
