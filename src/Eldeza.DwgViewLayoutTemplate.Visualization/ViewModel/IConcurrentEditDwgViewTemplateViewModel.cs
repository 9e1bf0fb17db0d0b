using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;

/// <summary>
/// The drawing view template editor: the template's tree, the selected item's property grid, the
/// tree's commands, and the state the editor's window saves through.
/// </summary>
public interface IConcurrentEditDwgViewTemplateViewModel : IConcurrentEditTemplateConfigurationTreeViewModel, INotifyPropertyChanged
{
    IConcurrentDwgViewTemplatePropertyGridViewModel PropertyGridViewModel { get; }

    IContextMenuProvider ContextMenuProvider { get; }

    /// <summary>
    /// The tree as the filter shows it; its one top node is the template's root.
    /// </summary>
    IReadOnlyList<FilteringTreeViewItemNode> ViewTemplate { get; }

    IDwgViewTemplateTreeItem SelectedTreeItem { get; set; }

    RelayCommand AddPointBasedLayoutInstanceCommand { get; }

    RelayCommand AddLinearLayoutInstanceCommand { get; }

    RelayCommand RemoveLayoutInstanceCommand { get; }

    RelayCommand AddInstanceFilterCommand { get; }

    RelayCommand AddFamilyFilterCommand { get; }

    RelayCommand RemoveInstanceFilterCommand { get; }

    RelayCommand RemoveFamilyFilterCommand { get; }

    RelayCommand MoveUpTreeItemCommand { get; }

    RelayCommand MoveDownTreeItemCommand { get; }

    RelayCommand CopyTreeItemCommand { get; }

    RelayCommand PasteTreeItemCommand { get; }

    string CopyTreeItemButtonTooltip { get; }

    string PasteTreeItemButtonTooltip { get; }

    /// <summary>
    /// The text the tree's items are filtered by; empty shows the whole tree.
    /// </summary>
    string TreeItemFilter { get; set; }

    /// <summary>
    /// Selects the item of the given graphical layout, if the template holds it.
    /// </summary>
    void SelectLayout(ProductInstanceId layoutId);
}
