/*
 * Presents a compound-view layout template as an editable tree and turns user actions on it into
 * calls on a tree controller and a tree-item clipboard. The constructor asks the controller to
 * build the tree from the given template, stores its root in a filtered list storage and hands
 * that storage to a text filter provider. The current selection gates every command, feeds the
 * property grid and sets the copy and paste tooltips. GetCurrentState extracts a template from the
 * tree and compares it with the last saved one. Its save action sends an update command and makes
 * that template the new baseline.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ViewModel;

/// <summary>
/// Container registration attribute that ties instances of this view model to the project lifetime
/// tag.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentEditDwgViewTemplateViewModel : IConcurrentEditDwgViewTemplateViewModel
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly ICustomObjectDescriptionsProvider<IDwgViewTemplateTreeItem> _descriptionsProvider;
    /// <summary>
    /// Created empty here; it gets its tree only in InitializeTree, after the root has been added
    /// to the storage.
    /// </summary>
    private readonly FilteringTreeProvider<FilteringTreeViewItemNode> _treeItemFilterProvider = new FilteringTreeProvider<FilteringTreeViewItemNode>();
    private readonly IDwgViewTemplateTreeController _treeController;
    private readonly IConcurrentDwgViewTemplateTreeItemClipboard _treeItemClipboard;
    /// <summary>
    /// Captured once from the initial template, so every update command targets the same template
    /// even after the saved baseline changes.
    /// </summary>
    private readonly ProductId _templateId;
    private readonly IObservableFilteredListStorage<FilteringTreeViewItemNode> _tree;
    private IDwgViewTemplateTreeItem _selectedTreeItem;
    /// <summary>
    /// Baseline for change detection in GetCurrentState; UpdateTemplate replaces it after each
    /// save.
    /// </summary>
    private ViewDesignTemplate _lastSavedTemplate;

    public ConcurrentEditDwgViewTemplateViewModel(IModalWindowService modalWindowService,
                                                  IConcurrentRepositoryCommandsClient commandsClient,
                                                  IConcurrentDwgViewTemplatePropertyGridViewModel propertyGridViewModel,
                                                  ICustomObjectDescriptionsProvider<IDwgViewTemplateTreeItem> descriptionsProvider,
                                                  IContextMenuProvider<IDwgViewTemplateTreeItem> contextMenuProvider,
                                                  IDwgViewTemplateTreeController treeController,
                                                  IConcurrentDwgViewTemplateTreeItemClipboard treeItemClipboard,
                                                  ViewDesignTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(treeItemClipboard, nameof(treeItemClipboard));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(template, nameof(template));
        Guard.ThrowIf.Argument.IsNull(descriptionsProvider, nameof(descriptionsProvider));
        Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
        Guard.ThrowIf.Argument.IsNull(contextMenuProvider, nameof(contextMenuProvider));
        Guard.ThrowIf.Argument.IsNull(propertyGridViewModel, nameof(propertyGridViewModel));

        ModalWindowService = modalWindowService;
        PropertyGridViewModel = propertyGridViewModel;
        _templateId = template.TemplateId;
        _descriptionsProvider = descriptionsProvider;
        _treeController = treeController;
        _commandsClient = commandsClient;
        _lastSavedTemplate = template;
        _treeItemClipboard = treeItemClipboard;
        ContextMenuProvider = contextMenuProvider;

        SelectedTreeItem = null;

        AddPointBasedLayoutInstanceCommand = new RelayCommand(_ => CanAddLayoutInstance(), _ => AddPointBasedLayoutInstance());
        AddLinearLayoutInstanceCommand = new RelayCommand(_ => CanAddLayoutInstance(), _ => AddLinearLayoutInstance());
        RemoveLayoutInstanceCommand = new RelayCommand(_ => CanRemoveLayoutInstance(), _ => RemoveLayoutInstance());
        AddInstanceFilterCommand = new RelayCommand(_ => CanAddInstanceFilter(), _ => AddInstanceFilter());
        AddFamilyFilterCommand = new RelayCommand(_ => CanAddFamilyFilter(), _ => AddFamilyFilter());
        RemoveInstanceFilterCommand = new RelayCommand(_ => CanRemoveInstanceFilter(), _ => RemoveInstanceFilter());
        RemoveFamilyFilterCommand = new RelayCommand(_ => CanRemoveFamilyFilter(), _ => RemoveFamilyFilter());
        MoveUpTreeItemCommand = new RelayCommand(_ => CanMoveUpTreeItem(), _ => MoveUpTreeItem());
        MoveDownTreeItemCommand = new RelayCommand(_ => CanMoveDownTreeItem(), _ => MoveDownTreeItem());
        CopyTreeItemCommand = new RelayCommand(_ => CanCopyItem(), _ => CopyItem());
        PasteTreeItemCommand = new RelayCommand(_ => CanPasteItem(), _ => PasteItem());

        // Must be created before InitializeTree, which adds the root node to it.
        _tree = new ObservableFilteredListStorage<FilteringTreeViewItemNode>();
        InitializeTree(template);
    }

    public IModalWindowService ModalWindowService { get; }
    public IConcurrentDwgViewTemplatePropertyGridViewModel PropertyGridViewModel { get; }
    public IContextMenuProvider ContextMenuProvider { get; }
    /// <summary>
    /// The view binds to the filtered view, while the root lookups below use the unfiltered view,
    /// so filtering never hides the root from the commands.
    /// </summary>
    public IReadOnlyList<FilteringTreeViewItemNode> ViewTemplate => _tree.FilteredObservableListView;
    public IDwgViewTemplateTreeItem SelectedTreeItem
    {
        get => _selectedTreeItem;
        set
        {
            // Reference equality skips reassigning the property grid and raising notifications
            // when the same item is selected again.
            if (ReferenceEquals(_selectedTreeItem, value))
            {
                return;
            }
            _selectedTreeItem = value;
            // A null selection clears the property grid; otherwise the descriptions provider
            // supplies the object description for the item.
            PropertyGridViewModel.ObjectDescription = _selectedTreeItem is null ? null : _descriptionsProvider.GetOrAddObjectDescription(_selectedTreeItem);
            OnPropertyChanged(nameof(SelectedTreeItem));
            // The copy and paste tooltips are computed from the selection, so they are raised here too.
            OnPropertyChanged(nameof(CopyTreeItemButtonTooltip));
            OnPropertyChanged(nameof(PasteTreeItemButtonTooltip));
        }
    }

    public RelayCommand AddPointBasedLayoutInstanceCommand { get; }

    public RelayCommand AddLinearLayoutInstanceCommand { get; }

    public RelayCommand RemoveLayoutInstanceCommand { get; }

    public RelayCommand AddInstanceFilterCommand { get; }

    public RelayCommand AddFamilyFilterCommand { get; }

    public RelayCommand RemoveInstanceFilterCommand { get; }

    public RelayCommand RemoveFamilyFilterCommand { get; }

    public RelayCommand MoveUpTreeItemCommand { get; }

    public RelayCommand MoveDownTreeItemCommand { get; }

    public RelayCommand CopyTreeItemCommand { get; }

    public RelayCommand PasteTreeItemCommand { get; }

    /// <summary>
    /// Items that are not copyable give an empty tooltip rather than null.
    /// </summary>
    public string CopyTreeItemButtonTooltip => SelectedTreeItem is IDwgViewTemplateCopyableTreeItem copyableTreeItem ? copyableTreeItem.CopyingDescription : string.Empty;

    public string PasteTreeItemButtonTooltip
    {
        get
        {
            if (SelectedTreeItem is not IDwgViewTemplatePastingTargetTreeItem pastingTargetTreeItem)
            {
                return string.Empty;
            }

            // If the clipboard holds no copy that fits this target, the target explains why
            // pasting is disabled; otherwise the copy describes what would be pasted.
            return !_treeItemClipboard.TryGetCopyThatWouldBePastedTo(pastingTargetTreeItem, out var treeItem)
                ? pastingTargetTreeItem.PasteTargetDisabledDescription
                : treeItem.PastingDescription;
        }
    }

    public ITemplateConfigurationState GetCurrentState()
    {
        // Throws InvalidOperationException if the first unfiltered node is not the root type.
        var root = GetRootOrThrow();
        var dwgViewTemplate = _treeController.ExtractTemplate(root);

        // The save lambda captures the template extracted in this call. Edits made after
        // GetCurrentState returns are therefore not saved by this state's action. The changed flag
        // is true whenever the extracted template does not equal the last saved one.
        return new TemplateConfigurationState(!_lastSavedTemplate.Equals(dwgViewTemplate), root.HasError, () => UpdateTemplate(dwgViewTemplate));
    }

    public string TreeItemFilter
    {
        get => _treeItemFilterProvider.Filter;
        set
        {
            // Null is rejected, but an empty string is accepted.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _treeItemFilterProvider.Filter = value;
            OnPropertyChanged(nameof(TreeItemFilter));
        }
    }

    /// <summary>
    /// Выделяет графическое представление указанной компоновки, если таковое есть в шаблоне составного вида.
    /// </summary>
    /// <param name="layoutId">Идентификатор компоновки.</param>
    public void SelectLayout(ProductInstanceId layoutId)
    {
        // Searches only the root's direct items and takes the first whose graphical layout id
        // matches. If none matches, the current selection is left unchanged.
        var item = ((DwgViewTemplateRootTreeItem)GetRootOrThrow()).Items.FirstOrDefault(item => item.GraphicalLayoutId == layoutId);
        if (item != null)
        {
            SelectedTreeItem = item;
        }
    }

    private DwgViewTemplateRootTreeItem GetRootOrThrow()
    {
        // First throws on an empty storage, but the constructor always adds the root. The as cast
        // turns any other node type into null, which the check below reports.
        var root = _tree.NotFilteredListView.First() as DwgViewTemplateRootTreeItem;

        if (root is null)
        {
            throw new InvalidOperationException($"Root item must be a {typeof(DwgViewTemplateRootTreeItem)}");
        }

        return root;
    }

    private void UpdateTemplate(ViewDesignTemplate dwgViewTemplate)
    {
        // The command is sent before the baseline is updated. If SendCommand throws,
        // _lastSavedTemplate keeps its old value and the state still reports changes.
        _commandsClient.SendCommand(new UpdateDwgViewTemplateCommand(_templateId, dwgViewTemplate));
        _lastSavedTemplate = dwgViewTemplate;
    }

    private bool CanAddLayoutInstance()
    {
        // With nothing selected, the first unfiltered node (the root) is the target, so a layout
        // can be added without a selection. If that node is not a tree item, the cast gives null
        // and the command is disabled.
        var selectionTreeItem = SelectedTreeItem ?? (_tree.NotFilteredListView.First() as IDwgViewTemplateTreeItem);

        return selectionTreeItem is not null && _treeController.CanAddGraphicalLayoutInstanceTo(selectionTreeItem);
    }
    private void AddPointBasedLayoutInstance()
    {
        // Resolves the target the same way as CanAddLayoutInstance, so execution acts on the item
        // that enabled the command.
        var selectionTreeItem = SelectedTreeItem ?? (_tree.NotFilteredListView.First() as IDwgViewTemplateTreeItem);

        if (selectionTreeItem is not null)
        {
            // Passes the resource string for the point-based kind together with the matching
            // layout kind.
            _treeController.AddGraphicalLayoutInstanceTo(
                selectionTreeItem, Strings.PointBased, GraphicalLayoutKind.PointBased);
        }
    }
    private void AddLinearLayoutInstance()
    {
        var selectionTreeItem = SelectedTreeItem ?? (_tree.NotFilteredListView.First() as IDwgViewTemplateTreeItem);

        if (selectionTreeItem is not null)
        {
            // Same as the point-based case, but with the linear resource string and layout kind.
            _treeController.AddGraphicalLayoutInstanceTo(
                selectionTreeItem, Strings.Linear, GraphicalLayoutKind.Linear);
        }
    }

    /// <summary>
    /// The remove and filter commands below follow one pattern. Each Can method needs a selection
    /// and defers to the controller's matching check. Each action method re-checks for null,
    /// because a command can be executed without CanExecute being queried first.
    /// </summary>
    private bool CanRemoveLayoutInstance()
    {
        return SelectedTreeItem is not null && _treeController.CanRemoveGraphicalLayoutInstance(SelectedTreeItem);
    }

    private void RemoveLayoutInstance()
    {
        if (SelectedTreeItem is not null)
        {
            _treeController.RemoveGraphicalLayoutInstance(SelectedTreeItem);
        }
    }

    private bool CanAddInstanceFilter()
    {
        return SelectedTreeItem is not null && _treeController.CanAddInstanceFilterTo(SelectedTreeItem);
    }

    private void AddInstanceFilter()
    {
        if (SelectedTreeItem is not null)
        {
            _treeController.AddInstanceFilterTo(SelectedTreeItem);
        }
    }

    private bool CanAddFamilyFilter()
    {
        return SelectedTreeItem is not null && _treeController.CanAddFamilyFilterTo(SelectedTreeItem);
    }

    private void AddFamilyFilter()
    {
        if (SelectedTreeItem is not null)
        {
            _treeController.AddFamilyFilterTo(SelectedTreeItem);
        }
    }

    private bool CanRemoveInstanceFilter()
    {
        return SelectedTreeItem is not null && _treeController.CanRemoveInstanceFilter(SelectedTreeItem);
    }

    private void RemoveInstanceFilter()
    {
        if (SelectedTreeItem is not null)
        {
            _treeController.RemoveInstanceFilter(SelectedTreeItem);
        }
    }

    private bool CanRemoveFamilyFilter()
    {
        return SelectedTreeItem is not null && _treeController.CanRemoveFamilyFilter(SelectedTreeItem);
    }

    private void RemoveFamilyFilter()
    {
        if (SelectedTreeItem is not null)
        {
            _treeController.RemoveFamilyFilter(SelectedTreeItem);
        }
    }

    private bool CanMoveUpTreeItem()
    {
        // Moving applies only to items that implement the movable interface; for any other
        // selection both move commands are disabled.
        return SelectedTreeItem is IDwgViewTemplateMovableTreeItem treeItem && _treeController.CanMoveUp(treeItem);
    }

    private void MoveUpTreeItem()
    {
        if (SelectedTreeItem is IDwgViewTemplateMovableTreeItem treeItem)
        {
            _treeController.MoveUp(treeItem);
        }
    }

    private bool CanMoveDownTreeItem()
    {
        return SelectedTreeItem is IDwgViewTemplateMovableTreeItem treeItem && _treeController.CanMoveDown(treeItem);
    }

    private void MoveDownTreeItem()
    {
        if (SelectedTreeItem is IDwgViewTemplateMovableTreeItem treeItem)
        {
            _treeController.MoveDown(treeItem);
        }
    }

    private bool CanCopyItem()
    {
        // The clipboard decides what is copyable. The copy tooltip is computed separately from the
        // copyable interface.
        return SelectedTreeItem is not null && _treeItemClipboard.CanCopy(SelectedTreeItem);
    }

    private void CopyItem()
    {
        if (SelectedTreeItem is not null)
        {
            _treeItemClipboard.Copy(SelectedTreeItem);
        }
    }

    private bool CanPasteItem()
    {
        // Pasting targets the selected item itself. The tooltip uses TryGetCopyThatWouldBePastedTo
        // on the same clipboard to explain the result.
        return SelectedTreeItem is not null && _treeItemClipboard.CanPasteIn(SelectedTreeItem);
    }

    private void PasteItem()
    {
        if (SelectedTreeItem is not null)
        {
            _treeItemClipboard.PasteIn(SelectedTreeItem);
        }
    }

    private void InitializeTree(ViewDesignTemplate template)
    {
        var root = _treeController.BuildTree(template);
        // Handles structure changes raised by the root and re-runs the filter, so items added,
        // removed, moved or pasted are matched against the current filter text.
        root.TreeStructureChanged += (_, _) => OnTreeItemAdded();
        _tree.Add(root);
        // Called after the root is added, so the provider receives a storage that already contains
        // the tree.
        _treeItemFilterProvider.SetTree(_tree);
    }

    private void OnTreeItemAdded()
    {
        _treeItemFilterProvider.InvokeFilter();
    }


    /// <summary>
    /// Raised with explicit property names. Changes to the selection also raise the names of both
    /// tooltip properties.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills the name only when a caller omits it; every call in this class passes
    /// nameof explicitly.
    /// </summary>
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
