/*
 * Backs the WPF tree editor for a table view profile, in which the user edits shapes, columns,
 * groups, group reflections and filters. The view binds to the exposed RelayCommands, and each
 * command's CanExecute and Execute test the runtime type of SelectedTreeItem before passing the
 * work to the shape controller, the item factory or the structure copier. Data-cache change packs
 * that contain a profile message trigger UpdateRootItem. GetCurrentState turns the current tree
 * into a profile DTO, compares it with the last saved baseline, and returns a save action that
 * sends an update command through the repository client.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

using Guard;

using Eldeza.TableView;
using Eldeza.Editor.Basic.Events.Product;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Класс view модели шаблона просмотра параметров.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentEditTableViewProfileViewModel :
    IConcurrentEditTableViewProfileViewModel,
    IConcurrentEditTemplateConfigurationTreeViewModel,
    INotifyPropertyChanged,
    IConcurrentEventSubscriber<
        IDataCacheEntry<TableViewProfile>,
        TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy,
        IUIThreadRaiseExecutorStrategy>
{
    #region Поля

    /// <summary>
    /// Resolves the object description that the property grid shows for the current selection.
    /// </summary>
    private readonly ICustomObjectDescriptionsProvider<ITableViewTreeItem> _descriptionsProvider;
    /// <summary>
    /// Profile cache that this view model depends on; cache change notifications arrive through
    /// OnRaise.
    /// </summary>
    private readonly IConcurrentDataCacheWithCreation<TableViewProfile> _profileDataCache;
    private readonly IConcurrentTableViewItemsFactory _viewItemsFactory;
    private readonly IConcurrentTableViewProfileTreeFactory _profileTreeFactory;
    private readonly ITableViewTreeItemToDtoConverter _treeItemToDtoConverter;
    private readonly ITableViewStructureCopier _tableViewStructureCopier;
    /// <summary>
    /// Carries out most of the structural edits (columns, groups, filters), so the handlers here
    /// mostly check the selection and delegate.
    /// </summary>
    private readonly IConcurrentTableViewShapeController _shapeController;
    /// <summary>
    /// Sends UpdateTableViewProfileCommand to the repository when a save runs.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    /// <summary>
    /// Identifies the profile component in every update command sent from UpdateProfile.
    /// </summary>
    private readonly ProductId _profileComponentId;

    /// <summary>
    /// Backing field for Profiles; it starts as an empty array rather than null, so bindings read
    /// an empty list before any load.
    /// </summary>
    private IReadOnlyList<ITableViewTreeItem> _templates = Array.Empty<ITableViewTreeItem>();

    /// <summary>
    /// Current tree root; DataLoaded and GetCurrentState treat the data as loaded only while this
    /// is a TableViewProfileRootTreeItem.
    /// </summary>
    private ITableViewTreeItem _rootItem;

    private ITableViewTreeItem _selectedTreeItem;

    /// <summary>
    /// Decides whether a newly built profile differs from _oldProfile when GetCurrentState sets the
    /// isChanged flag.
    /// </summary>
    private readonly TableViewProfileComparer _comparer = new();

    /// <summary>
    /// Baseline profile for change detection; UpdateProfile replaces it after a successful save, so
    /// later states compare against the saved profile.
    /// </summary>
    private TableViewProfile _oldProfile;

    #endregion

    #region Конструктор

    /// <summary>
    /// Конструктор.
    /// </summary>
    public ConcurrentEditTableViewProfileViewModel(
        IModalWindowService modalWindowService,
        IConcurrentTableViewPropertyGridViewModel propertyGridViewModel,
        IContextMenuProvider<ITableViewTreeItem> contextMenuProvider,
        ICustomObjectDescriptionsProvider<ITemplateConfigurationTreeViewItem>
            descriptionsProvider,
        IConcurrentDataCacheWithCreation<TableViewProfile>
            profileDataCache,
        IConcurrentTableViewItemsFactory viewItemsFactory,
        IConcurrentTableViewProfileTreeFactory profileTreeFactory,
        ITableViewTreeItemToDtoConverter treeItemToDtoConverter,
        IConcurrentTableViewShapeController shapeController,
        IConcurrentRepositoryCommandsClient commandsClient,
        ITableViewStructureCopier tableViewStructureCopier,
        ProductId profileComponentId)
    {
        // Every injected service is null-checked before it is stored; profileComponentId is stored
        // without a check.
        ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        ThrowIf.Argument.IsNull(tableViewStructureCopier, nameof(tableViewStructureCopier));
        ThrowIf.Argument.IsNull(shapeController, nameof(shapeController));
        ThrowIf.Argument.IsNull(viewItemsFactory, nameof(viewItemsFactory));
        ThrowIf.Argument.IsNull(profileTreeFactory, nameof(profileTreeFactory));
        ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        ThrowIf.Argument.IsNull(treeItemToDtoConverter, nameof(treeItemToDtoConverter));
        ThrowIf.Argument.IsNull(profileDataCache, nameof(profileDataCache));
        ThrowIf.Argument.IsNull(descriptionsProvider, nameof(descriptionsProvider));
        ThrowIf.Argument.IsNull(contextMenuProvider, nameof(contextMenuProvider));
        ThrowIf.Argument.IsNull(propertyGridViewModel, nameof(propertyGridViewModel));

        _treeItemToDtoConverter = treeItemToDtoConverter;
        _shapeController = shapeController;
        _commandsClient = commandsClient;
        _profileComponentId = profileComponentId;
        _tableViewStructureCopier = tableViewStructureCopier;
        _descriptionsProvider = descriptionsProvider;
        _profileDataCache = profileDataCache;
        _viewItemsFactory = viewItemsFactory;
        _profileTreeFactory = profileTreeFactory;

        ModalWindowService = modalWindowService;
        PropertyGridViewModel = propertyGridViewModel;
        ContextMenuProvider = contextMenuProvider;

        // Each command pairs a Can* predicate with its action; handlers that take the command
        // parameter receive it as an optional owner Window.
        UpColumnCommand = new RelayCommand(
            _ => CanUpColumn(),
            _ => UpColumn());

        DownColumnCommand = new RelayCommand(
            _ => CanDownColumn(),
            _ => DownColumn());

        AddColumnCommand = new RelayCommand(
            _ => CanAddColumn(),
            _ => AddColumn());

        AddGroupCommand = new RelayCommand(
            _ => CanAddGroup(),
            _ => AddGroup());

        AddSubgroupCommand = new RelayCommand(
            _ => CanAddSubgroup(),
            AddSubgroup);

        AddFilterCommand = new RelayCommand(
            _ => CanAddFilter(),
            _ => AddFilter());

        AddLinkedObjectFilterCommand = new RelayCommand(
            _ => CanAddLinkedObjectFilter(),
            _ => AddLinkedObjectFilter());

        AddFamilyFilterCommand = new RelayCommand(
            _ => CanAddFamilyFilter(),
            AddFamilyFilter);

        RemoveColumnCommand = new RelayCommand(
            _ => CanRemoveColumn(),
            _ => RemoveColumn());

        RemoveGroupCommand = new RelayCommand(
            _ => CanRemoveGroup(),
            RemoveGroup);

        RemoveFilterCommand = new RelayCommand(
            _ => CanRemoveFilter(),
            _ => RemoveFilter());

        RemoveFilterByFamilyCommand = new RelayCommand(
            _ => CanRemoveFilterByFamily(),
            _ => RemoveFilterByFamily());
        
        UpGroupCommand = new RelayCommand(
            _ => CanUpGroup(),
            _ => UpGroup());

        DownGroupCommand = new RelayCommand(
            _ => CanDownGroup(),
            _ => DownGroup());

        CopyGroupCommand = new RelayCommand(
            _ => CanCopyGroup(),
            _ => CopyGroup());

        PasteGroupCommand = new RelayCommand(
            _ => CanPasteGroup(),
            PasteGroup);

        CopyFilterCommand = new RelayCommand(
            _ => CanCopyFilter(),
            _ => CopyFilter());

        PasteFilterCommand = new RelayCommand(
            _ => CanPasteFilter(),
            _ => PasteFilter());

        CopyGroupReflectionCommand = new RelayCommand(
            _ => CanCopyGroupReflection(),
            _ => CopyGroupReflection());

        PasteGroupReflectionCommand = new RelayCommand(
            _ => CanPasteGroupReflection(),
            PasteGroupReflection);

        // Runs last, after every field, property and command has been assigned, so building the
        // initial root can use any of them.
        UpdateRootItem();
    }
    #endregion

    #region Обработчики

    /// <summary>
    /// Records the saved profile as the new baseline once the command succeeds, so the next GetCurrentState
    /// compares against what was just saved. Reading .Result blocks the calling thread until the
    /// repository command completes.
    /// </summary>
    private void UpdateProfile(
        TableViewProfile profile)
    {
        var result = _commandsClient
            .ExecuteCommandAsync<TableViewTranslationMap>(
                new UpdateTableViewProfileCommand(_profileComponentId, profile))
            .Result;

        // When the command yields no output the baseline is left as it was, so the next
        // GetCurrentState still reports the tree as changed.
        if (result.TryGetOutput(out var translationMap))
        {
            _oldProfile = profile;

            // Copy buffers are remapped with the returned translation map only while a loaded
            // profile root is shown.
            if (_rootItem is TableViewProfileRootTreeItem)
            {
                _tableViewStructureCopier.UpdateBuffers(translationMap);
            }
        }
    }

    /// <summary>
    /// Columns can only be added while a shape node is selected.
    /// </summary>
    private bool CanAddColumn() =>
        SelectedTreeItem is TableShapeTreeItem;

        private void AddColumn()
    {
        if (SelectedTreeItem is TableShapeTreeItem tableShapeTreeItem)
        {
            _shapeController.AddColumn(tableShapeTreeItem);
        }
    }

    /// <summary>
    /// Family filters attach to an existing filter node.
    /// </summary>
    private bool CanAddFamilyFilter() =>
        SelectedTreeItem is TableViewFilterTreeItem;

    private void AddFamilyFilter(object parameter)
    {
        if (SelectedTreeItem is TableViewFilterTreeItem filterTreeItem)
        {
            // The "as" cast gives null when the parameter is not a Window, and the controller
            // receives that null as it stands.
            var window = parameter as Window;

            _shapeController.AddFamilyFilter(filterTreeItem, window);
        }
    }

    /// <summary>
    /// Filters are allowed only on a group with no inner groups. For example, a group holding two
    /// subgroups returns false, while a leaf group returns true.
    /// </summary>
    private bool CanAddFilter()
    {
        if (SelectedTreeItem is TableViewGroupTreeItemBase filteringItem)
        {
            return filteringItem.InnerGroups.Count == 0;
        }

        return false;
    }

    private void AddFilter()
    {
        // Re-checks CanAddFilter because Execute can be invoked without a prior CanExecute call,
        // for example directly from code.
        if (SelectedTreeItem is TableViewGroupTreeItemBase filteringItem
            && CanAddFilter())
        {
            // The factory builds the filter for the selected group, and the group itself then
            // attaches it.
            var filter = _viewItemsFactory
                .CreateFilterItem(filteringItem);

            filteringItem.AddFilter(filter);
        }
    }

    /// <summary>
    /// The property pattern needs both a linked-object property and an empty Items collection, so a
    /// property filter can hold at most one nested linked-object filter.
    /// </summary>
    private bool CanAddLinkedObjectFilter()
    {
        if (SelectedTreeItem is TableViewPropertyFilterTreeItem
            {
                IsLinkedObjectProperty: true,
                Items.Count: 0
            })
        {
            return true;
        }

        return false;
    }

    private void AddLinkedObjectFilter()
    {
        if (SelectedTreeItem is TableViewPropertyFilterTreeItem child
            && CanAddLinkedObjectFilter())
        {
            var filter = _viewItemsFactory
                .CreateFilterItem(child);

            // Unlike AddFilter, the nested filter is added as a child item of the property filter
            // and not through AddFilter.
            child.AddItem(filter);
        }
    }

    private bool CanAddGroup() =>
        SelectedTreeItem is TableStructureTreeItem;

    private void AddGroup()
    {
        if (SelectedTreeItem is TableStructureTreeItem structure)
        {
            _shapeController.AddGroup(structure);
        }
    }

    /// <summary>
    /// Subgroups can only be added under a considerable group; a plain structure node uses AddGroup
    /// instead.
    /// </summary>
    private bool CanAddSubgroup() =>
        SelectedTreeItem is TableViewConsiderableGroupTreeItem;

    private void AddSubgroup(
        object parameter)
    {
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem parent)
        {
            // The window, or null, is passed on so that the controller can parent any dialog it
            // shows.
            var window = parameter as Window;

            _shapeController.AddInnerGroup(parent, window);
        }
    }

    /// <summary>
    /// Moving up is blocked only for the first column of the owning shape. With columns [A, B, C],
    /// selecting A returns false and selecting B or C returns true.
    /// </summary>
    private bool CanUpColumn()
    {
        if (SelectedTreeItem is TableViewColumnTreeItem column)
        {
            // GetParentOrThrow finds the shape that owns the column, and that shape's Items order
            // decides first and last.
            var shape = column.GetParentOrThrow<TableShapeTreeItem>();

            var firstColumn = shape.Items
                .FirstOrDefault();

            // The comparison is by reference, so two columns that compare equal are still told
            // apart.
            return !ReferenceEquals(firstColumn, column);
        }

        return false;
    }

    private void UpColumn()
    {
        if (SelectedTreeItem is TableViewColumnTreeItem column
            && CanUpColumn())
        {
            _shapeController.UpColumn(column);
        }
    }

    /// <summary>
    /// Mirror of CanUpColumn: with columns [A, B, C], only C is blocked from moving down.
    /// </summary>
    private bool CanDownColumn()
    {
        if (SelectedTreeItem is TableViewColumnTreeItem column)
        {
            var shape = column.GetParentOrThrow<TableShapeTreeItem>();

            var lastColumn = shape.Items
                .LastOrDefault();

            return !ReferenceEquals(lastColumn, column);
        }

        return false;
    }

    private void DownColumn()
    {
        if (SelectedTreeItem is TableViewColumnTreeItem column
            && CanDownColumn())
        {
            _shapeController.DownColumn(column);
        }
    }

    /// <summary>
    /// Removal has no position check here; any selected column qualifies.
    /// </summary>
    private bool CanRemoveColumn() =>
        SelectedTreeItem is TableViewColumnTreeItem;

    private void RemoveColumn()
    {
        if (SelectedTreeItem is TableViewColumnTreeItem column)
        {
            _shapeController.RemoveColumn(column);
        }
    }

    /// <summary>
    /// Group removal takes an optional window, like AddSubgroup, and passes it to the controller.
    /// </summary>
    private bool CanRemoveGroup() =>
        SelectedTreeItem is TableViewConsiderableGroupTreeItem;

    private void RemoveGroup(
        object parameter)
    {
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group)
        {
            var window = parameter as Window;

            _shapeController.RemoveGroup(group, window);
        }
    }

    /// <summary>
    /// Unlike the column checks, the position rule for groups lives in the shape controller.
    /// </summary>
    private bool CanUpGroup()
    {
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group)
        {
            return _shapeController.CanUpGroup(group);
        }

        return false;
    }

    private void UpGroup()
    {
        // Re-evaluates CanUpGroup so that a direct Execute cannot move a group the controller says
        // cannot move.
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group
            && CanUpGroup())
        {
            _shapeController.UpGroup(group);
        }
    }

    private bool CanDownGroup()
    {
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group)
        {
            return _shapeController.CanDownGroup(group);
        }

        return false;
    }

    private void DownGroup()
    {
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group
            && CanDownGroup())
        {
            _shapeController.DownGroup(group);
        }
    }

    private bool CanRemoveFilter() =>
        SelectedTreeItem is TableViewFilterTreeItem;

    private void RemoveFilter()
    {
        if (SelectedTreeItem is TableViewFilterTreeItem filter)
        {
            _shapeController.RemoveFilter(filter);
        }
    }

    /// <summary>
    /// Family filter removal bypasses the shape controller and edits the parent filter directly.
    /// </summary>
    private bool CanRemoveFilterByFamily() =>
        SelectedTreeItem is TableViewFamilyFilterTreeItem;

    private void RemoveFilterByFamily()
    {
        if (SelectedTreeItem is TableViewFamilyFilterTreeItem familyFilter)
        {
            // The family filter is detached from the nearest TableViewFilterTreeItem ancestor,
            // which GetParentOrThrow locates.
            var filter = familyFilter
                .GetParentOrThrow<TableViewFilterTreeItem>();

            filter.Remove(familyFilter);
        }
    }

    /// <summary>
    /// The copier decides whether the selected group can be copied; a non-group selection always
    /// returns false here.
    /// </summary>
    private bool CanCopyGroup()
    {
        if (SelectedTreeItem is TableViewGroupTreeItemBase group)
        {
            return _tableViewStructureCopier.CanCopyGroup(group);
        }

        return false;
    }

    private void CopyGroup()
    {
        if (SelectedTreeItem is TableViewGroupTreeItemBase group)
        {
            _tableViewStructureCopier.CopyGroup(group);
        }
    }

    /// <summary>
    /// Paste needs both a valid target type and a buffered group, which the copier reports through
    /// CanPasteGroup.
    /// </summary>
    private bool CanPasteGroup()
    {
        return SelectedTreeItem
                is TableViewConsiderableGroupTreeItem or TableStructureTreeItem
               && _tableViewStructureCopier.CanPasteGroup();
    }

    private void PasteGroup(
        object parameter)
    {
        // The considerable-group branch is tested first and pastes the buffer as an inner group
        // with an optional window; the structure branch pastes a top-level group without one.
        if (SelectedTreeItem is TableViewConsiderableGroupTreeItem group)
        {
            var window = parameter as Window;

            _tableViewStructureCopier.PasteInnerGroup(group, window);
        }
        else if (SelectedTreeItem is TableStructureTreeItem structure)
        {
            _tableViewStructureCopier.PasteGroup(structure);
        }
    }

    private bool CanCopyFilter()
    {
        if (SelectedTreeItem is TableViewFilterTreeItem filter)
        {
            return _tableViewStructureCopier.CanCopyFilter(filter);
        }

        return false;
    }

    private void CopyFilter()
    {
        if (SelectedTreeItem is TableViewFilterTreeItem filter)
        {
            _tableViewStructureCopier.CopyFilter(filter);
        }
    }

    /// <summary>
    /// Filters paste onto any TableViewGroupTreeItemBase, and the copier has the final say for the
    /// specific group.
    /// </summary>
    private bool CanPasteFilter()
    {
        if (SelectedTreeItem is TableViewGroupTreeItemBase group)
        {
            return _tableViewStructureCopier.CanPasteFilter(group);
        }

        return false;
    }

    private void PasteFilter()
    {
        if (SelectedTreeItem is TableViewGroupTreeItemBase group)
        {
            _tableViewStructureCopier.PasteFilter(group);
        }
    }

    /// <summary>
    /// Group reflections have a copy and paste pair of their own, separate from group copy, with
    /// both checks handled by the copier.
    /// </summary>
    private bool CanCopyGroupReflection()
    {
        if (SelectedTreeItem is TableViewGroupReflectionTreeItem groupReflection)
        {
            return _tableViewStructureCopier.CanCopyGroupReflection(groupReflection);
        }

        return false;
    }

    private void CopyGroupReflection()
    {
        if (SelectedTreeItem is TableViewGroupReflectionTreeItem groupReflection)
        {
            _tableViewStructureCopier.CopyGroupReflection(groupReflection);
        }
    }

    private bool CanPasteGroupReflection()
    {
        // Paste is offered only onto another group reflection, and only when the copier holds
        // something to paste.
        return SelectedTreeItem is TableViewGroupReflectionTreeItem
               && _tableViewStructureCopier.CanPasteGroupReflection();
    }

    private void PasteGroupReflection(
        object parameter)
    {
        if (SelectedTreeItem is TableViewGroupReflectionTreeItem groupReflection)
        {
            var window = parameter as Window;

            _tableViewStructureCopier.PasteGroupReflection(groupReflection, window);
        }
    }
    #endregion
        
    #region Реализация IConcurrentTableViewProfileViewModel
    /// <summary>
    /// Окно.
    /// </summary>
    public IModalWindowService ModalWindowService { get; }

    /// <summary>
    /// ViewModel панели свойств.
    /// </summary>
    public IConcurrentTableViewPropertyGridViewModel PropertyGridViewModel { get; }

    /// <summary>
    /// Провайдер контекстного меню.
    /// </summary>
    public IContextMenuProvider ContextMenuProvider { get; }

    /// <summary>
    /// Шаблоны.
    /// </summary>
    public IReadOnlyList<ITableViewTreeItem> Profiles
    {
        // Profiles has a private setter, so changes come only from inside this class and always
        // raise PropertyChanged.
        get => _templates;
        private set
        {
            _templates = value;

            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Выбранный элемент дерева.
    /// </summary>
    public ITableViewTreeItem SelectedTreeItem
    {
        // SelectedTreeItem is the single input that every Can* predicate and action reads, so a
        // change to it changes which commands are available.
        get => _selectedTreeItem;
        set
        {
            // There is no equality check: assigning the same item again still refreshes the
            // property grid and raises PropertyChanged.
            _selectedTreeItem = value;

            // A null selection clears the property grid; any other item gets its description from
            // the provider, which creates one on first use.
            PropertyGridViewModel.ObjectDescription = _selectedTreeItem is null
                ? null
                : _descriptionsProvider.GetOrAddObjectDescription(_selectedTreeItem);

            // Raised after the property grid is updated, so listeners see the grid and the
            // selection already in step.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Флаг предыдущий загрузки данных.
    /// </summary>
    public bool DataLoaded =>
        _rootItem is TableViewProfileRootTreeItem;

    /// <summary>
    /// Команда поднятия столбца.
    /// </summary>
    public RelayCommand UpColumnCommand { get; }

    /// <summary>
    /// Команда опускания столбца.
    /// </summary>
    public RelayCommand DownColumnCommand { get; }

    /// <summary>
    /// Команда добавления столбца.
    /// </summary>
    public RelayCommand AddColumnCommand { get; }

    /// <summary>
    /// Команда добавления группировки.
    /// </summary>
    public RelayCommand AddGroupCommand { get; }

    /// <summary>
    /// Команда добавления подгруппы.
    /// </summary>
    public RelayCommand AddSubgroupCommand { get; }

    /// <summary>
    /// Команда добавления фильтра.
    /// </summary>
    public RelayCommand AddFilterCommand { get; }

    /// <summary>
    /// Команда добавления фильтра по связанному объекту.
    /// </summary> 
    public RelayCommand AddLinkedObjectFilterCommand { get; }

    /// <summary>
    /// Команда добавления фильтра по признаку принадлежности к классу.
    /// </summary>
    public RelayCommand AddFamilyFilterCommand { get; }
    
    /// <summary>
    /// Команда удаления столбца.
    /// </summary>
    public RelayCommand RemoveColumnCommand { get; }

    /// <summary>
    /// Команда удаления группировки.
    /// </summary>
    public RelayCommand RemoveGroupCommand { get; }

    /// <summary>
    /// Команда перемещения группы вверх.
    /// </summary>
    public RelayCommand UpGroupCommand { get; }

    /// <summary>
    /// Команда перемещения группы вниз.
    /// </summary>
    public RelayCommand DownGroupCommand { get; }

    /// <summary>
    /// Команда удаления фильтра.
    /// </summary>
    public RelayCommand RemoveFilterCommand { get; }

    /// <summary>
    /// Команда удаления фильтра по признаку принадлежности к классу.
    /// </summary>
    public RelayCommand RemoveFilterByFamilyCommand { get; }

    /// <summary>
    /// Команда копирования группы.
    /// </summary>
    public RelayCommand CopyGroupCommand { get; }

    /// <summary>
    /// Команда вставки группы.
    /// </summary>
    public RelayCommand PasteGroupCommand { get; }

    /// <summary>
    /// Команда копирования фильтра.
    /// </summary>
    public RelayCommand CopyFilterCommand { get; }

    /// <summary>
    /// Команда вставки фильтра.
    /// </summary>
    public RelayCommand PasteFilterCommand { get; }

    /// <summary>
    /// Команда копирования отражение группировки.
    /// </summary>
    public RelayCommand CopyGroupReflectionCommand { get; }

    /// <summary>
    /// Команда вставки отражение группировки.
    /// </summary>
    public RelayCommand PasteGroupReflectionCommand { get; }
    #endregion
        
    #region Реализация IConcurrentEventSubscriber

    /// <inheritdoc cref="IConcurrentEventSubscriber"/>
    public Task OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // A null pack is rejected before any message is read.
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        // A single rebuild covers the whole pack, however many profile-change messages it holds,
        // and packs without one are ignored.
        if (pack.Any(IsProfileChangeMessage))
        {
            UpdateRootItem();
        }

        // The work is synchronous, so a completed task is returned.
        return Task.CompletedTask;
    }
    #endregion

    #region Реализация IConcurrentEditTemplateConfigurationTreeViewModel

    /// <inheritdoc cref="IConcurrentEditTemplateConfigurationTreeViewModel"/>
    public ITemplateConfigurationState GetCurrentState()
    {
        // State is only built from a loaded profile root; any other root yields the neutral state
        // below.
        if (_rootItem is TableViewProfileRootTreeItem rootItem)
        {
            // The tree is validated before conversion, so rootItem.HasError reflects the current
            // edits when it is read for hasError.
            ProfileTreeValidator.ValidateTree(rootItem);

            // The DTO is built once per call, and the save lambda captures this snapshot, so edits
            // made after the call are not saved by that action.
            var newProfile = _treeItemToDtoConverter.CreateProfile(rootItem);

            // isChanged is true whenever the comparer finds the snapshot differs from the last
            // saved baseline.
            return new TemplateConfigurationState(
                isChanged: !_comparer.Equals(_oldProfile, newProfile),
                hasError: rootItem.HasError,
                saveAction: () => UpdateProfile(newProfile));
        }

        // With no loaded data, the state reports no changes and no errors, and its save action
        // does nothing.
        return new TemplateConfigurationState(
            isChanged: false,
            hasError: false,
            saveAction: () => { });
    }
    #endregion

    #region INotifyPropertyChanged

    /// <summary>
    /// Происходит в момент изменения свойства.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the caller's name; a call from the Profiles setter, for example,
    /// raises PropertyChanged for "Profiles".
    /// </summary>
    private void OnPropertyChanged(
        [CallerMemberName] string propertyName = null)
    {
        // The null-conditional call skips raising when no handler is attached.
        PropertyChanged?.Invoke(
            this,
            new PropertyChangedEventArgs(propertyName));
    }
    #endregion
}
