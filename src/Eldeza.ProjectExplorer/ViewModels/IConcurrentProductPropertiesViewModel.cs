using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The product's properties in the product settings window, grouped by category in the product's order, with the
/// commands that move the selected group or property up and down.
/// </summary>
public interface IConcurrentProductPropertiesViewModel
{
	ICommand MoveUpCommand { get; }

	ICommand MoveDownCommand { get; }

	IReadOnlyList<PropertyGroupTreeItem> RepresentedPropertiesGroups { get; }

	ITreeListBoxItem? SelectedItem { get; set; }

	string AppliedFilter { get; set; }
}
