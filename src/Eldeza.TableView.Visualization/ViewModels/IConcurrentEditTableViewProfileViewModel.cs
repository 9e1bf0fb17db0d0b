using System.Collections.Generic;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of the table view profile editor window: the profile's tree, its selection with the property grid
/// showing it, the tree's context menu and the commands of the editor's buttons.
/// </summary>
public interface IConcurrentEditTableViewProfileViewModel
{
    IConcurrentTableViewPropertyGridViewModel PropertyGridViewModel { get; }

    IContextMenuProvider ContextMenuProvider { get; }

    /// <summary>
    /// The tree's roots: the profile's root once the profile is loaded.
    /// </summary>
    IReadOnlyList<ITableViewTreeItem> Profiles { get; }

    ITableViewTreeItem SelectedTreeItem { get; set; }

    /// <summary>
    /// Whether the tree shows the loaded profile.
    /// </summary>
    bool DataLoaded { get; }

    RelayCommand UpColumnCommand { get; }

    RelayCommand DownColumnCommand { get; }

    RelayCommand AddColumnCommand { get; }

    RelayCommand AddGroupCommand { get; }

    RelayCommand AddSubgroupCommand { get; }

    RelayCommand AddFilterCommand { get; }

    RelayCommand AddLinkedObjectFilterCommand { get; }

    RelayCommand AddFamilyFilterCommand { get; }

    RelayCommand RemoveColumnCommand { get; }

    RelayCommand RemoveGroupCommand { get; }

    RelayCommand UpGroupCommand { get; }

    RelayCommand DownGroupCommand { get; }

    RelayCommand RemoveFilterCommand { get; }

    RelayCommand RemoveFilterByFamilyCommand { get; }

    RelayCommand CopyGroupCommand { get; }

    RelayCommand PasteGroupCommand { get; }

    RelayCommand CopyFilterCommand { get; }

    RelayCommand PasteFilterCommand { get; }

    RelayCommand CopyGroupReflectionCommand { get; }

    RelayCommand PasteGroupReflectionCommand { get; }
}
