/*
 * Drives a product settings screen built from two filterable category trees: one shows the
 * families available in the client repository, and the other shows the families attached to the
 * product (the "component" tree). The constructor builds a category map and a root tree for each
 * side, binds each tree to its own filtering provider, then fills both trees through
 * UpdateRepositoryFamilies and UpdateComponentFamilies. Selecting a node in either tree sets the
 * shared SelectedFamily and forwards it to FamilyViewModel. The add and remove commands send
 * repository commands for that family. Three cache-change subscriptions refresh the trees as data
 * changes, with the fields and tree state guarded by _syncRoot.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.FamiliesExplorer;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProjectExplorer.ViewModels
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    public sealed partial class ConcurrentProductSettingsViewModel :
        IConcurrentProductSettingsViewModel,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductFamiliesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {
        /// <summary>
        /// Guards selection, filter and tree updates made from property setters and from the
        /// OnRaise handlers. C# locks are reentrant on the same thread, so UpdateRepositoryFamily
        /// can assign RepositoryFilter, whose setter locks again, while an OnRaise handler already
        /// holds the lock.
        /// </summary>
        private readonly object _syncRoot = new();
        private readonly ProductId _productId;
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IFamilyDataAccessibilityProvider _familyDataAccessibilityProvider;
        private readonly IDataCacheEntry<IProductFamiliesData> _productFamiliesCacheEntry;
        /// <summary>
        /// Facades for which an add command has already been sent. CanAddFamilyToProduct uses it to
        /// block a second add of a single family. In this code an entry is removed only by
        /// RemoveFamilyFromProduct.
        /// </summary>
        private readonly HashSet<IFamilyFacadeData> _addingFamilies = new HashSet<IFamilyFacadeData>();
        private readonly RelayCommand _addFamilyToComponentCommand;

        /// <summary>
        /// Shared by both trees: whichever selection setter ran last decides the value. The two
        /// Can* methods use this to tell which tree the user acted in.
        /// </summary>
        private FamilyTreeItem? _selectedFamily;
        private ITreeListBoxItem? _selectedRepositoryFamilyHierarchyTreeItem;
        private ITreeListBoxItem? _selectedComponentFamilyHierarchyTreeItem;
        
        public FamilyTreeItem? SelectedFamily
        {
            get => _selectedFamily;
            private set
            {
                _selectedFamily = value;
                OnPropertyChanged();
            }
        }



        /// <summary>
        /// Each tree gets its own provider instance, so a repository filter never hides nodes in
        /// the component tree.
        /// </summary>
        public readonly FilteringTreeProvider<FilteringTreeViewItemNode> RepositoryFilterProvider =
            new ProductSettingsFiltering();

        public readonly FilteringTreeProvider<FilteringTreeViewItemNode> ComponentFilterProvider =
            new ProductSettingsFiltering();
        /// <summary>
        /// Maps each built-in category to its node in the repository tree. Its six categories
        /// include AppliedInTheProject and NotAppliedInTheProject, which the component map lacks.
        /// </summary>
        private readonly ConstantDictionary<FamilyCategory, FamilyCategoryTreeItem> _repositoryFamiliesHierarchy;
        private readonly ConstantDictionary<FamilyCategory, FamilyCategoryTreeItem> _componentFamiliesHierarchy;
        /// <summary>
        /// One repository tree item per family instance id. UpdateRepositoryFamily looks items up
        /// here by id.
        /// </summary>
        private readonly Dictionary<InstanceId, FamilyTreeItem> _repositoryFamilies = new();
        /// <summary>
        /// The component tree can hold several items for one instance id, so UpdateComponentFamily
        /// invalidates every item in the list.
        /// </summary>
        private readonly Dictionary<InstanceId, List<FamilyTreeItem>> _componentFamilies = new();
        private readonly Dictionary<FamilyFacadeId, List<FamilyTreeItem>> _familiesWithSameFamilyId = new();
        private readonly Dictionary<FamilyFacadeId, FamilyTreeItem> _programFamiliesIds = new();

        public IReadOnlyList<ITreeListBoxItem> RepositoryFamilyHierarchies { get; }

        public IReadOnlyList<ITreeListBoxItem> ComponentFamilyHierarchies { get; }

        public IConcurrentProductPropertiesViewModel ProductPropertiesViewModel { get; }

        public IFamilyViewModel FamilyViewModel { get; }
        public ICommand AddFamilyToComponentCommand => _addFamilyToComponentCommand;
        public ICommand RemoveFamilyFromComponentCommand { get; }
        public ICommand AddFamilyCommand { get; }
        public IContextMenuProvider ProductFamilyContextMenuProvider { get; }

        public IContextMenuProvider RepositoryFamilyContextMenuProvider { get; }

        /// <summary>
        /// The property type is nullable, but the setter rejects null through the guard. Clearing
        /// the filter therefore means assigning an empty string.
        /// </summary>
        public string? RepositoryFilter
        {
            get => RepositoryFilterProvider.Filter;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                lock (_syncRoot)
                {
                    // Assigning the provider's Filter re-runs filtering over the tree that was
                    // bound with SetTree in the constructor.
                    ApplyRepositoryFilter(value);
                    OnPropertyChanged();
                }
            }
        }

        public string? ComponentFilter
        {
            get => ComponentFilterProvider.Filter;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                lock (_syncRoot)
                {
                    ApplyComponentFilter(value);
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Selecting a node in the repository tree updates SelectedFamily, tells FamilyViewModel
        /// about the new family's cache entry, and re-evaluates the add and remove commands.
        /// </summary>
        public ITreeListBoxItem? SelectedRepositoryFamilyHierarchyTreeItem
        {
            get => _selectedRepositoryFamilyHierarchyTreeItem;
            set
            {
                lock (_syncRoot)
                {
                    _selectedRepositoryFamilyHierarchyTreeItem = value;
                    // For example, selecting a property row under family F gives F, while
                    // selecting a category node gives null.
                    SelectedFamily = ExtractFamilyTreeItem(value);

                    // Passes null when the selection does not resolve to a family, such as a
                    // category node.
                    FamilyViewModel.SelectedFamilyChanged(SelectedFamily?.FamilyDataCache);
                    // Invalidate makes WPF re-query every command, so the remove command is
                    // revalidated too.
                    _addFamilyToComponentCommand.Invalidate();
                    OnPropertyChanged();
                }
            }
        }
        public ITreeListBoxItem? SelectedComponentFamilyHierarchyTreeItem
        {
            get => _selectedComponentFamilyHierarchyTreeItem;
            set
            {
                lock (_syncRoot)
                {
                    _selectedComponentFamilyHierarchyTreeItem = value;
                    SelectedFamily = ExtractFamilyTreeItem(value);

                    FamilyViewModel.SelectedFamilyChanged(SelectedFamily?.FamilyDataCache);
                    _addFamilyToComponentCommand.Invalidate();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Resolves a selected node to its family. A PropertyDescriptionTreeItem maps to its
        /// ParentFamilyTreeItem, so selecting one of a family's property rows still counts as
        /// selecting that family. Any other node type gives null.
        /// </summary>
        private static FamilyTreeItem? ExtractFamilyTreeItem(ITreeListBoxItem? value)
        {
            return value switch
            {
                FamilyTreeItem family => family,
                PropertyDescriptionTreeItem familyOption => familyOption.ParentFamilyTreeItem,
                _ => null,
            };
        }

        private void ApplyComponentFilter(string? value)
        {
            ComponentFilterProvider.Filter = value;
        }

        private void ApplyRepositoryFilter(string? value)
        {
            RepositoryFilterProvider.Filter = value;
        }

        public ConcurrentProductSettingsViewModel(
            IConcurrentDataCacheWithCreation<IProductFamiliesData> productFamiliesDataCache,
            ProductId productId,
            IConcurrentClientRepository clientRepository,
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentProductPropertiesViewModel productPropertiesViewModel,
            IFamilyViewModel familyViewModel,
            IContextMenuProvider<FamilyTreeItem> productFamilyContextMenuProvider,
            IContextMenuProvider<FamilyTreeItem> repositoryFamilyContextMenuProvider,
            IFamilyDataAccessibilityProvider familyDataAccessibilityProvider)
        {
            // productId is not guarded here; only the reference arguments are checked.
            Guard.ThrowIf.Argument.IsNull(familyDataAccessibilityProvider);
            Guard.ThrowIf.Argument.IsNull(productFamiliesDataCache);
            Guard.ThrowIf.Argument.IsNull(familyViewModel);
            Guard.ThrowIf.Argument.IsNull(productPropertiesViewModel);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(clientRepository);
            Guard.ThrowIf.Argument.IsNull(productFamilyContextMenuProvider);
            Guard.ThrowIf.Argument.IsNull(repositoryFamilyContextMenuProvider);

            // Each map is built separately, so the repository tree and the component tree never
            // share node instances, even for the same category.
            _repositoryFamiliesHierarchy = new FamiliesCategoriesMapBuilder()
                .With(
                [
                    BuildInFamiliesCategories.System,
                    BuildInFamiliesCategories.CreatedByUser,
                    BuildInFamiliesCategories.IFC,
                    BuildInFamiliesCategories.ParametricGraphic,
                    BuildInFamiliesCategories.NotAppliedInTheProject,
                    BuildInFamiliesCategories.AppliedInTheProject
                ])
                .Build();

            _componentFamiliesHierarchy = new FamiliesCategoriesMapBuilder()
                .With(
                [
                    BuildInFamiliesCategories.System,
                    BuildInFamiliesCategories.CreatedByUser,
                    BuildInFamiliesCategories.IFC,
                    BuildInFamiliesCategories.ParametricGraphic
                ])
                .Build();

            _productId = productId;
            _clientRepository = clientRepository;
            _commandsClient = commandsClient;
            _familyDataAccessibilityProvider = familyDataAccessibilityProvider;
            ProductPropertiesViewModel = productPropertiesViewModel;
            FamilyViewModel = familyViewModel;
            // Creates the product's cache entry if it does not exist yet. UpdateComponentFamily
            // later reads the product's family list from this entry.
            _productFamiliesCacheEntry = productFamiliesDataCache.GetOrAddDataCacheEntry(productId.AsUntyped());

            var repositoryFamilyHierarchiesStorage = new ObservableFilteredListStorage<FilteringTreeViewItemNode>();
            // Repository roots: System, then Program containing Applied and NotApplied, then User
            // containing CreatedByUser, IFC and ParametricGraphic.
            repositoryFamilyHierarchiesStorage.AddRange(new FilteringTreeViewItemNode[]
            {
                _repositoryFamiliesHierarchy[BuildInFamiliesCategories.System],
                new FamilyRootCategoryTreeItem(
                    BuildInFamiliesCategories.Program,
                    [
                        _repositoryFamiliesHierarchy[BuildInFamiliesCategories.AppliedInTheProject],
                        _repositoryFamiliesHierarchy[BuildInFamiliesCategories.NotAppliedInTheProject]
                    ]),
                new FamilyRootCategoryTreeItem(
                    BuildInFamiliesCategories.User,
                    [
                        _repositoryFamiliesHierarchy[BuildInFamiliesCategories.CreatedByUser],
                        _repositoryFamiliesHierarchy[BuildInFamiliesCategories.IFC],
                        _repositoryFamiliesHierarchy[BuildInFamiliesCategories.ParametricGraphic]
                    ])
            });
            // The view binds to the filtered view, while the provider receives the underlying
            // storage, so filter changes show up in the bound list.
            RepositoryFamilyHierarchies = repositoryFamilyHierarchiesStorage.FilteredObservableListView;
            RepositoryFilterProvider.SetTree(repositoryFamilyHierarchiesStorage);

            var componentFamilyHierarchiesStorage = new ObservableFilteredListStorage<FilteringTreeViewItemNode>();
            // The component tree has no Program root, only System and User with its three
            // subcategories.
            componentFamilyHierarchiesStorage.AddRange(new FilteringTreeViewItemNode[]
            {
                _componentFamiliesHierarchy[BuildInFamiliesCategories.System],
                new FamilyRootCategoryTreeItem(
                    BuildInFamiliesCategories.User,
                    [
                        _componentFamiliesHierarchy[BuildInFamiliesCategories.CreatedByUser],
                        _componentFamiliesHierarchy[BuildInFamiliesCategories.IFC],
                        _componentFamiliesHierarchy[BuildInFamiliesCategories.ParametricGraphic]
                    ])
            });
            ComponentFamilyHierarchies = componentFamilyHierarchiesStorage.FilteredObservableListView;
            ComponentFilterProvider.SetTree(componentFamilyHierarchiesStorage);



            // Runs after both trees are bound to their providers, so families added here go
            // through the same filtered storage.
            UpdateRepositoryFamilies();
            UpdateComponentFamilies();

            // Can-execute is wired to the selection checks. AddFamilyCommand below is a
            // DelegateCommand given no predicate here.
            _addFamilyToComponentCommand = new RelayCommand(
                CanAddFamilyToProduct,
                AddFamilyToProduct);

            RemoveFamilyFromComponentCommand = new RelayCommand(
                CanRemoveFamilyFromProduct,
                RemoveFamilyFromProduct);

            AddFamilyCommand = new DelegateCommand(CreateFamily);

            ProductFamilyContextMenuProvider = productFamilyContextMenuProvider;
            RepositoryFamilyContextMenuProvider = repositoryFamilyContextMenuProvider;
        }

        /// <summary>
        /// Maps a family type to the built-in category that holds it. Program families go under
        /// NotAppliedInTheProject; for example, FamilyType.User maps to CreatedByUser. Unknown
        /// values throw.
        /// </summary>
        private static FamilyCategory ToBuiltInCategory(FamilyType familyType)
        {
            return familyType switch
            {
                FamilyType.System => BuildInFamiliesCategories.System,
                FamilyType.User => BuildInFamiliesCategories.CreatedByUser,
                FamilyType.IFC => BuildInFamiliesCategories.IFC,
                FamilyType.ParametricGraphic => BuildInFamiliesCategories.ParametricGraphic,
                FamilyType.Program => BuildInFamiliesCategories.NotAppliedInTheProject,
                _ => throw new ArgumentOutOfRangeException(nameof(familyType), familyType, null)
            };
        }

        /// <summary>
        /// Allows an add only when the repository selection is the current SelectedFamily. For
        /// example, if the user picks A in the repository tree and then B in the component tree,
        /// SelectedFamily is B, A does not equal B, and the result is false.
        /// </summary>
        private bool CanAddFamilyToProduct(object? element)
        {
            FamilyTreeItem? selectedRepositoryFamily = ExtractFamilyTreeItem(SelectedRepositoryFamilyHierarchyTreeItem);

            if (SelectedFamily is null || selectedRepositoryFamily is null)
            {
                return false;
            }

            if (selectedRepositoryFamily != SelectedFamily)
            {
                return false;
            }

            if (!TryGetFamilyDataIfSelectedRepositoryFamilyIsEnabled(out IFamilyFacadeData? facadeData))
            {
                return false;
            }
            // A family that is not single can be added any number of times. A single family is
            // allowed only while no add for it is pending in _addingFamilies.
            return !facadeData.IsSingleFamily || !_addingFamilies.Contains(facadeData);
            
        }
        /// <summary>
        /// Repeats the enabled and data checks instead of relying on CanExecute having run first.
        /// </summary>
        private void AddFamilyToProduct(object? element)
        {

            if (!TryGetFamilyDataIfSelectedRepositoryFamilyIsEnabled(out IFamilyFacadeData? facadeData))
            {
                return;
            }
            // The family is recorded and the command invalidated before sending, so the button
            // turns off at once for a single family.
            _addingFamilies.Add(facadeData);
            _addFamilyToComponentCommand.Invalidate();
            var command = new AddFamilyToProductCommand(_productId, facadeData.FacadeId);
            _commandsClient.SendCommand(command);
        }

        /// <summary>
        /// Succeeds only when SelectedFamily is enabled and its cache entry already holds data.
        /// facadeData is non-null exactly when this returns true.
        /// </summary>
        private bool TryGetFamilyDataIfSelectedRepositoryFamilyIsEnabled([NotNullWhen(true)] out IFamilyFacadeData? facadeData)
        {
            if (SelectedFamily is { IsEnabled: true } && 
                TryGetSelectedFamily(SelectedFamily, out facadeData))
            {
                return true;
            }
            facadeData = null;
            return false;
        }

        /// <summary>
        /// Returns false for a null family or when the family's cache entry has no data loaded yet.
        /// </summary>
        private static bool TryGetSelectedFamily(FamilyTreeItem? family, [NotNullWhen(true)] out IFamilyFacadeData? facadeData)
        {
            if (family is not null && 
                family.FamilyDataCache.TryGetData(out facadeData))
            {
                return true;
            }
            facadeData = null;
            return false;
        }

        /// <summary>
        /// Mirrors CanAddFamilyToProduct for the component tree. There is no IsEnabled check here;
        /// the accessibility provider decides whether the family can be removed.
        /// </summary>
        private bool CanRemoveFamilyFromProduct(object? element)
        {
            FamilyTreeItem? selectedComponentFamily = ExtractFamilyTreeItem(SelectedComponentFamilyHierarchyTreeItem);

            if (SelectedFamily is null || selectedComponentFamily is null)
            {
                return false;
            }

            if (selectedComponentFamily != SelectedFamily)
            {
                return false;
            }
            return TryGetSelectedFamily(SelectedFamily, out IFamilyFacadeData? facadeData) &&
                   _familyDataAccessibilityProvider.IsFamilyDataRemovable(facadeData);
        }
        private void RemoveFamilyFromProduct(object? element)
        {
            if (!TryGetSelectedFamily(SelectedFamily, out IFamilyFacadeData? facadeData))
            {
                return;
            }
            // Dropping the facade from the pending set lets a single family be added again after
            // it has been removed.
            _addingFamilies.Remove(facadeData);
            var command = new RemoveFamilyFromProductCommand(_productId, facadeData.FacadeId);
            _commandsClient.SendCommand(command);
        }

        /// <summary>
        /// An instance id may appear in both trees, so both sides are refreshed for it.
        /// </summary>
        private void UpdateFamily(InstanceId familyId)
        {
            UpdateRepositoryFamily(familyId);
            UpdateComponentFamily(familyId);
        }

        /// <summary>
        /// Works only on ids already present in the repository tree. The item is invalidated only
        /// while the repository's facades still contain the id.
        /// </summary>
        private void UpdateRepositoryFamily(InstanceId familyId)
        {
            if (!_repositoryFamilies.TryGetValue(familyId, out FamilyTreeItem? repositoryFamilyHierarchiesItem))
            {
                return;
            }

            if (_clientRepository.GetFamiliesData().Facades.Any(dataCache => dataCache.Id.Equals(familyId)))
            {
                repositoryFamilyHierarchiesItem.Invalidate();
            }
            // Assigning the current filter back to itself re-runs filtering, so the refreshed item
            // is shown or hidden correctly. This happens even when nothing was invalidated.
            RepositoryFilter = RepositoryFilterProvider.Filter;
        }
        /// <summary>
        /// Does nothing, including refiltering, unless the id is in the component tree, the product
        /// data is loaded, and the product's facades contain the id.
        /// </summary>
        private void UpdateComponentFamily(InstanceId familyId)
        {
            if (!_componentFamilies.TryGetValue(familyId, out List<FamilyTreeItem>? componentFamilyHierarchiesItem) ||
                !_productFamiliesCacheEntry.TryGetData(out IProductFamiliesData? productFamiliesData) ||
                !productFamiliesData.Facades.Any(f => f.Id.Equals(familyId)))
            {
                return;
            }

            foreach (FamilyTreeItem familyTreeItem in componentFamilyHierarchiesItem)
            {
                familyTreeItem.Invalidate();
            }

            ComponentFilter = ComponentFilterProvider.Filter;
        }

        /// <summary>
        /// Rebuilds the component tree only when at least one message in the pack satisfies
        /// IsProductFamiliesListChanged. All work is synchronous, so a completed task is returned.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProductFamiliesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            _ = Guard.ThrowIf.Argument.IsNull(pack);
            if (pack.Any(IsProductFamiliesListChanged))
            {
                lock (_syncRoot)
                {
                    UpdateComponentFamilies();
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds the repository tree for any pack, without inspecting the messages.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            lock (_syncRoot)
            {
                UpdateRepositoryFamilies();
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Handles each message in pack order. The family's properties are refreshed in
        /// FamilyViewModel before its tree items are invalidated and refiltered.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            _ = Guard.ThrowIf.Argument.IsNull(pack);
            lock (_syncRoot)
            {
                for (int i = 0; i < pack.Count; i++)
                {
                    EventMessage<TopLevelDataCacheChangedEventArgs> msg = pack[i];

                    FamilyViewModel.UpdateProperties(msg.EventArgs.InstanceId);
                    UpdateFamily(msg.EventArgs.InstanceId);
                }
            }

            return Task.CompletedTask;
        }
        /// <summary>
        /// Sends a create command with the localized default family name and an empty property
        /// list.
        /// </summary>
        private void CreateFamily(object? obj)
        {
            var command = new CreateCustomOptionCommand(Resources.Strings.NewFamily, Array.Empty<CreateCustomOptionPropertyData>());
            _commandsClient.SendCommand(command);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name. For example, a call from the
        /// RepositoryFilter setter raises "RepositoryFilter".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
    }
}
