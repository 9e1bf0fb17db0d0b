using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The product settings window's content: the project's families and the product's families side by side, the
/// commands that add a family to the product and remove it, and the product's properties.
/// </summary>
public interface IConcurrentProductSettingsViewModel
{
	IReadOnlyList<ITreeListBoxItem> RepositoryFamilyHierarchies { get; }

	IReadOnlyList<ITreeListBoxItem> ComponentFamilyHierarchies { get; }

	IFamilyViewModel FamilyViewModel { get; }

	IConcurrentProductPropertiesViewModel ProductPropertiesViewModel { get; }

	ICommand AddFamilyToComponentCommand { get; }

	ICommand RemoveFamilyFromComponentCommand { get; }

	ICommand AddFamilyCommand { get; }

	ITreeListBoxItem? SelectedRepositoryFamilyHierarchyTreeItem { get; set; }

	ITreeListBoxItem? SelectedComponentFamilyHierarchyTreeItem { get; set; }

	IContextMenuProvider RepositoryFamilyContextMenuProvider { get; }

	IContextMenuProvider ProductFamilyContextMenuProvider { get; }

	string? RepositoryFilter { get; set; }

	string? ComponentFilter { get; set; }

	FamilyTreeItem? SelectedFamily { get; }
}
