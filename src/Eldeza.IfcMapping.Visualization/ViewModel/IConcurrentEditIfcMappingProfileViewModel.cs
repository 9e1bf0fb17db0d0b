/*
 * Declares the surface a WPF view binds to: the filtering tree nodes of the profile, a two-way
 * selected item and filter text, tooltips for the copy and paste buttons, and relay commands for
 * undo, redo, adding, removing, moving, copying and pasting tree items.
 */
using System.Collections.Generic;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.IfcMapping.Visualization.ViewModel;

/// <summary>
/// The IFC mapping profile editor window's model: the profile's tree, its selection and property grid, and the
/// commands its buttons and keys reach.
/// </summary>
public interface IConcurrentEditIfcMappingProfileViewModel
{
    IConcurrentIfcMappingProfilePropertyGridViewModel PropertyGridViewModel { get; }

    IContextMenuProvider ContextMenuProvider { get; }

    /// <summary>
    /// Top-level nodes in the multi-select tree view's filtering node type.
    /// </summary>
    IReadOnlyList<FilteringTreeViewItemNode> MappingProfile { get; }

    /// <summary>
    /// Settable so the view can write the user's selection back.
    /// </summary>
    IIfcMappingProfileTreeItem SelectedTreeItem { get; set; }

    string CopyTreeItemButtonTooltip { get; }

    string PasteTreeItemButtonTooltip { get; }

    /// <summary>
    /// Settable text the view writes for filtering tree items.
    /// </summary>
    string TreeItemFilter { get; set; }

    RelayCommand UndoCommand { get; }

    RelayCommand RedoCommand { get; }

    RelayCommand AddClassTranslationRuleCommand { get; }

    RelayCommand AddInstanceFilterCommand { get; }

    RelayCommand AddFamilyFilterCommand { get; }

    RelayCommand AddFamilyTranslationRuleCommand { get; }

    RelayCommand RemoveClassTranslationRuleCommand { get; }

    RelayCommand RemoveInstanceFilterCommand { get; }

    RelayCommand RemoveFamilyFilterCommand { get; }

    RelayCommand RemoveFamilyTranslationRuleCommand { get; }

    /// <summary>
    /// Moves an item among its parent's children, as movable tree items allow.
    /// </summary>
    RelayCommand MoveUpTreeItemCommand { get; }

    RelayCommand MoveDownTreeItemCommand { get; }

    /// <summary>
    /// The button text for copying and pasting is exposed separately as CopyTreeItemButtonTooltip
    /// and PasteTreeItemButtonTooltip.
    /// </summary>
    RelayCommand CopyTreeItemCommand { get; }

    RelayCommand PasteTreeItemCommand { get; }
}
