/*
 * Presents a DWG view template editor by passing nearly everything to an inner concurrent-edit
 * tree view model: tree nodes, selection, filter text, context menu, modal window service, current
 * state and property-change subscriptions all go through it. Selection is translated both ways
 * between tree nodes and the objects in their Tag, so callers see IDwgViewTemplateTreeItem values
 * while the inner model holds FilteringTreeViewItemNode values. Copy and paste tooltips are built
 * from the selected items' Axis values through the copy-paste service. Commands call the class's
 * add, remove, move, copy and paste methods.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DomainTypes.Product.Configuration.DwgViewLayout;
using Eldeza.Core.Wpf;
using Eldeza.DwgViewLayoutTemplate.Visualization.Factories;
using Eldeza.DwgViewLayoutTemplate.Visualization.Services;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client.Services.Navigation.ProductConfiguration;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using static Eldeza.TemplateConfigurationTreeView.TemplateConfigurationTreeViewSynchronizationTypes;


[EnableCallLogger<CallLoggerForConcurrentEditDwgViewTemplateViewModel>]
internal sealed partial class ConcurrentEditDwgViewTemplateViewModel :
    IConcurrentEditDwgViewTemplateViewModel,
    IConcurrentEditTemplateConfigurationTreeViewModel,
    INotifyPropertyChanged
{
    private readonly IConcurrentDwgViewTemplatePropertyGridViewModel propertyGridViewModel;
    /// <summary>
    /// Target of most members here and source of all property-change notifications raised through
    /// this class.
    /// </summary>
    private readonly IConcurrentEditTemplateConfigurationTreeViewModel templateConfigurationTreeViewModel;
    private readonly IAddDwgViewLayoutInstanceService addDwgViewLayoutInstanceService;
    private readonly IViewTemplateCopyPasteService viewTemplateCopyPasteService;

    internal ConcurrentEditDwgViewTemplateViewModel(
        IConcurrentDwgViewTemplatePropertyGridViewModel propertyGridViewModel,
        IConcurrentEditTemplateConfigurationTreeViewModel treeConfigurationTreeViewModel,
        IAddDwgViewLayoutInstanceService addDwgViewLayoutInstanceService,
        IViewTemplateCopyPasteService viewTemplateCopyPasteService)
    {
        this.propertyGridViewModel = propertyGridViewModel;
        templateConfigurationTreeViewModel = treeConfigurationTreeViewModel;
        this.addDwgViewLayoutInstanceService = addDwgViewLayoutInstanceService;
        this.viewTemplateCopyPasteService = viewTemplateCopyPasteService;
    }


    IConcurrentDwgViewTemplatePropertyGridViewModel IConcurrentEditDwgViewTemplateViewModel.PropertyGridViewModel =>
        propertyGridViewModel;

    IReadOnlyList<FilteringTreeViewItemNode> IConcurrentEditDwgViewTemplateViewModel.ViewTemplate =>
        templateConfigurationTreeViewModel.ViewTemplate;

    IDwgViewTemplateTreeItem? IConcurrentEditDwgViewTemplateViewModel.SelectedTreeItem
    {
        // Yields null when nothing is selected or when the selected node's Tag is not an
        // IDwgViewTemplateTreeItem.
        get => templateConfigurationTreeViewModel.SelectedTreeItem?.Tag as IDwgViewTemplateTreeItem;
        // A non-null item is mapped back to its tree node with FindByTag before the inner model
        // stores it, because the inner model selects nodes, not tags.
        set => templateConfigurationTreeViewModel.SelectedTreeItem =
            value.IfNotNull(item => FindByTag(item));
    }

    /// <summary>
    /// Recomputed on every read from the current selection, so a binding shows a new text only when
    /// it reads again. Cast throws InvalidCastException if any selected item is not a
    /// DwgViewTemplateTreeItem.
    /// </summary>
    string IConcurrentEditDwgViewTemplateViewModel.CopyTreeItemButtonTooltip =>
        viewTemplateCopyPasteService.GetCopyDescription(
            currentSelectedItems: EnumerateSelectedTreeItems()
                .Cast<DwgViewTemplateTreeItem>()
                .Select(item => item.Axis));

    /// <summary>
    /// Uses the same Axis projection of the selection as the copy tooltip, leaving the wording to
    /// the service.
    /// </summary>
    string IConcurrentEditDwgViewTemplateViewModel.PasteTreeItemButtonTooltip =>
        viewTemplateCopyPasteService.GetPasteDescription(
            currentSelectedItems: EnumerateSelectedTreeItems()
                .Cast<DwgViewTemplateTreeItem>()
                .Select(item => item.Axis));



    string IConcurrentEditDwgViewTemplateViewModel.TreeItemFilter
    {
        get => templateConfigurationTreeViewModel.Filter;
        // Leading and trailing whitespace is stripped before filtering, so " beam " filters as
        // "beam". Trim is called on the value, so it must not be null.
        set => templateConfigurationTreeViewModel.Filter = value.Trim();
    }

    /// <summary>
    /// Each read builds a new RelayCommand, and the command parameter is ignored. The command
    /// properties below follow the same pattern.
    /// </summary>
    RelayCommand IConcurrentEditDwgViewTemplateViewModel.AddPointBasedLayoutInstanceCommand => 
        new RelayCommand(_ => AddPointBasedLayoutInstance());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.AddLinearLayoutInstanceCommand =>
        new RelayCommand(_ => AddLinearLayoutInstance());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.RemoveLayoutInstanceCommand =>
        new RelayCommand(_ => RemoveLayoutInstance());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.AddInstanceFilterCommand =>
        new RelayCommand(_ => AddInstanceFilter());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.AddFamilyFilterCommand =>
        new RelayCommand(_ => AddFamilyFilter());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.RemoveInstanceFilterCommand =>
        new RelayCommand(_ => RemoveInstanceFilter());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.RemoveFamilyFilterCommand =>
        new RelayCommand(_ => RemoveFamilyFilter());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.MoveUpTreeItemCommand =>
        new RelayCommand(_ => MoveUpTreeItem());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.MoveDownTreeItemCommand =>
        new RelayCommand(_ => MoveDownTreeItem());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.CopyTreeItemCommand =>
        new RelayCommand(_ => CopyTreeItem());

    RelayCommand IConcurrentEditDwgViewTemplateViewModel.PasteTreeItemCommand =>
        new RelayCommand(_ => PasteTreeItem());

    IContextMenuProvider IConcurrentEditDwgViewTemplateViewModel.ContextMenuProvider =>
        templateConfigurationTreeViewModel.ContextMenuProvider;

    IModalWindowService IConcurrentEditTemplateConfigurationTreeViewModel.ModalWindowService =>
        templateConfigurationTreeViewModel.ModalWindowService;

    /// <summary>
    /// Handlers are attached to the inner model itself, so notifications reaching subscribers are
    /// the ones the inner model raises. If the inner model did not implement
    /// INotifyPropertyChanged, the cast would give null and subscribing would throw.
    /// </summary>
    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add => (templateConfigurationTreeViewModel as INotifyPropertyChanged).PropertyChanged += value;
        remove => (templateConfigurationTreeViewModel as INotifyPropertyChanged).PropertyChanged -= value;
    }

    /// <summary>
    /// Looks the layout up by id. An unknown id returns early and leaves the current selection
    /// untouched.
    /// </summary>
    void IConcurrentEditDwgViewTemplateViewModel.SelectLayout(ProductInstanceId layoutId)
    {
        var viewModel = templateConfigurationTreeViewModel.FindInstanceById(layoutId);

        if (viewModel == null)
        {
            return;
        }

        // The found item's Tag is cast with as, so a Tag that is not a FilteringTreeViewItemNode
        // clears the selection instead of throwing.
        templateConfigurationTreeViewModel.SelectedTreeItem = viewModel.Tag as FilteringTreeViewItemNode;
    }

    /// <summary>
    /// Passes the request to the inner model unchanged.
    /// </summary>
    ITemplateConfigurationState IConcurrentEditTemplateConfigurationTreeViewModel.GetCurrentState() =>
        templateConfigurationTreeViewModel.GetCurrentState();
}
