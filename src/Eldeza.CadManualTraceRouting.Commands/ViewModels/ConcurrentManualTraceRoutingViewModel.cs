/*
 * Backs the manual trace routing window. It holds the user's choice of trace system, construction,
 * trace product, axis kind, point fixation and joint elements, and pushes each routing-relevant
 * choice into InformationToRouteTraceProvider. Choosing a trace product works out which joint
 * elements fit its end connection point. It then rebuilds the joint element tree filter and the
 * provider's allowed set, and clears the used joint element list. A joint element profile change
 * first drops a trace product the new profile forbids, then refilters the trace product lists.
 * Data cache change events rebuild the project trace systems and restore the previous system
 * selection where it is still enabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Eldeza.AsyncEx;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadManualTraceRouting.Commands.Resources;
using Eldeza.CadManualTraceRouting.Commands.Views;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Pipe.Events;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.DataCache;
using Eldeza.TraceRouting.PointFixation;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using TraceAxisKind = Eldeza.ModelsRepository.BasicData.TraceAxisKind;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

/// <summary>
/// ViewModel для окна ручной редактирования трубопроводов. 
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed partial class ConcurrentManualTraceRoutingViewModel
    :
        IConcurrentManualTraceRoutingViewModel,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithSystemOptionData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Capacity handed to the recent trace product collection that feeds
    /// TraceProductsAvailableForSelection.
    /// </summary>
    private const int TraceProductsCapacity = 15;
    /// <summary>
    /// Sentinel with an empty instance ID. CreateConstructionItems always puts it at index 0, and
    /// FindConstructionItem returns it when no candidate matches.
    /// </summary>
    private static readonly ConstructionItem NoConstructionItem = new(
        Strings.NoConstruction,
        PathInTree: null,
        ProductInstanceId.Empty);
    
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentTraceSelector _traceSelector;
    private readonly IConcurrentPointFixationManager _pointFixationManager;
    private readonly TracesCatalog _tracesCatalog;
    private readonly JointElementsCatalog _jointElementsCatalog;
    /// <summary>
    /// Recent trace products, filtered by the current profile filter; SelectedProduct adds to it
    /// and the per-item remove callback takes items out.
    /// </summary>
    private readonly FilteringLimitedTraceProductsCollection _availableTraceProducts;
    private readonly ISelectTraceViewModel _selectTraceViewModel;
    private readonly JointElementsSelectionProfilesViewModel _jointElementsSelectionProfilesViewModel;
    
    private CategorizedProduct _selectedTraceSystem;
    private ConstructionItem _selectedConstruction;
    /// <summary>
    /// Pairs the selected view model with the joint element IDs that fit it. The default value has
    /// both members null, so nothing is selected and no extra joint element narrowing applies until
    /// a product is chosen.
    /// </summary>
    private SelectedTraceProduct _selectedProduct;
    private bool _rotateToExistingAnglesOnly;
    private bool _isRouting;
    private IPointFixation _selectedPointFixation;
    private TraceAxisKind _selectedTraceAxisKind;
    /// <summary>
    /// Bound to TraceSystems at construction; UpdateSystemProducts refreshes that collection
    /// through it.
    /// </summary>
    private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;
    /// <summary>
    /// Starts as an empty list so the SequenceEqual check in the setter never runs against null.
    /// </summary>
    private IReadOnlyList<UsedJointElementViewModel> _usedJointElementViewModels;

    public ConcurrentManualTraceRoutingViewModel(
        ILifetime lifetime,
        IModalWindowService modalWindowService,
        IConcurrentRepositoryCommandsClient commandsClient,
        IFactory<TracesCatalog, JointElementsCatalog, IInformationToRouteTraceProvider> informationToRouteTraceProviderFactory,
        IConcurrentClientRepository clientRepository,
        IConcurrentTraceSelector traceSelector,
        IConcurrentPointFixationManager pointFixationManager,
        RouteTraceInfo routeTraceInfo,
        Constructions.Commands.ViewCurrentConstructionCandidates constructionCandidates)
    {
        _usedJointElementViewModels = [];
        
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(informationToRouteTraceProviderFactory);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(traceSelector);
        Guard.ThrowIf.Argument.IsNull(pointFixationManager);
        Guard.ThrowIf.Argument.IsNull(routeTraceInfo);
        Guard.ThrowIf.Argument.IsNull(constructionCandidates);

        _modalWindowService = modalWindowService;
        _commandsClient = commandsClient;
        _clientRepository = clientRepository;
        _traceSelector = traceSelector;
        _pointFixationManager = pointFixationManager;
        (ProjectAndStandardProductCollection projectAndStandardProductCollection, CategorizedProduct currentTraceSystem) = routeTraceInfo.TraceSystemsInfo;
        TraceSystems = projectAndStandardProductCollection;
        _selectedTraceSystem = currentTraceSystem; 
        (_tracesCatalog, IReadOnlyList<ProductId> allRecentTraceProductIds) = routeTraceInfo.TraceProductsInfo;
        _jointElementsCatalog = routeTraceInfo.JointElementsCatalog;
        // The provider is created with the lifetime and both catalogs, and receives every later
        // trace, axis and joint element choice.
        InformationToRouteTraceProvider = informationToRouteTraceProviderFactory.Create(
            lifetime, _tracesCatalog, _jointElementsCatalog);

        ConstructionItems = CreateConstructionItems(constructionCandidates);
        // Starts on the current construction if one is known, else on the sentinel; an ID not
        // among the candidates also falls back to the sentinel.
        _selectedConstruction = constructionCandidates.TryGetCurrentConstructionId(out ProductInstanceId currentConstructionId)
            ? FindConstructionItem(currentConstructionId)
            : NoConstructionItem;

        // The profile view model calls OnSelectedJointElementsSelectionProfileChanged whenever its
        // selected profile changes.
        _jointElementsSelectionProfilesViewModel = new JointElementsSelectionProfilesViewModel(
            commandsClient,
            routeTraceInfo.JointElementsSelectionProfiles,
            OnSelectedJointElementsSelectionProfileChanged);
        _selectTraceViewModel = new SelectTraceViewModel(_tracesCatalog.TraceProductInfos.Values);
        // Recent IDs are filtered to those the catalog contains, so the factory's catalog indexer
        // is only reached for known products.
        _availableTraceProducts = new FilteringLimitedTraceProductsCollection(
            TraceProductsCapacity,
            allRecentTraceProductIds.Where(_tracesCatalog.ContainsProduct),
            GetTraceProductViewModelOrThrow,
            _jointElementsSelectionProfilesViewModel.ProductFilter);

        // The set holds the target product's model and ModelId.Null; capacity 0 only sizes the
        // builder, which still grows as items are added.
        ConstantSet<ModelId>.Builder modelIds = ConstantSet.CreateBuilder<ModelId>(capacity: 0);
        modelIds.Add(routeTraceInfo.TargetProductId.ModelId);
        modelIds.Add(ModelId.Null);
        _productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(
            TraceSystems,
            modelIds.MoveToConstant(),
            ModelsRepository.BasicData.Resources.Strings.ProjectComponents);
        
        // Requires the fixation manager to expose at least one fixation; an empty list makes this
        // indexer fail.
        _selectedPointFixation = PointFixations[0];

        GetParametersFromOtherTrace = new DelegateCommand(GetParametersFromOtherTraceCommand);

        // Built after _selectedProduct has its default value, so the first tree filter is the
        // profile filter alone. UpdateJointElementProductFilter is the callback the tree uses to
        // refresh the provider's allowed set.
        AvailableJointElementsViewModel = new TraceRoutingProductsTreeViewModel(
            new ManualTraceRoutingProductGroupViewModelsProvider(_jointElementsCatalog),
            GetProfileAndTraceProductFilter(),
            UpdateJointElementProductFilter);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public ProjectAndStandardProductCollection TraceSystems { get; }

    public CategorizedProduct SelectedTraceSystem
    {
        get => _selectedTraceSystem;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // Setting an equal system raises no notification.
            if (_selectedTraceSystem.Equals(value))
            {
                return;
            }

            _selectedTraceSystem = value;
            OnPropertyChanged(nameof(SelectedTraceSystem));
        }
    }

    public IReadOnlyList<ConstructionItem> ConstructionItems { get; }

    public ConstructionItem SelectedConstruction
    {
        get => _selectedConstruction;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // No equality check, so every assignment raises PropertyChanged, even with the same
            // item.
            _selectedConstruction = value;
            OnPropertyChanged(nameof(SelectedConstruction));
        }
    }
    
    public IReadOnlyList<TraceProductViewModel> TraceProductsAvailableForSelection => _availableTraceProducts;

    public IReadOnlyList<ProductId> AllRecentTraceProductIds => _availableTraceProducts.AllRecentTraceProducts;
    
    public bool HasAnyTraceProducts => _tracesCatalog.TraceProductInfos.Any();

    public TraceProductViewModel? SelectedProduct
    {
        get => _selectedProduct.ViewModel;
        set
        {
            // The early exit applies only to a non-null equal value. Assigning null always
            // rebuilds the selection and clears the used joint elements.
            if (value != null && value.Equals(_selectedProduct.ViewModel))
            {
                return;
            }
            
            // Must run before UpdateJointElements, because GetProfileAndTraceProductFilter reads
            // the allowed joint element IDs stored here.
            _selectedProduct = CreateSelectedTraceProduct(value);
            
            ProductId? productId = value?.ProductId;
            // A view model without a ProductId is stored but neither sent to the provider nor
            // added to the recent list.
            if (productId.HasValue)
            {
                // необходимо отправить идентификатор превью выбранной трубы
                InformationToRouteTraceProvider.SetTraceIdToInsert(productId.Value);
                // добавляем выбранную трубу в коллекцию используемых в данном сеансе
                _availableTraceProducts.Add(productId.Value);
            }
            OnPropertyChanged(nameof(SelectedProduct));
            
            // Every effective change resets the joint element tree, the provider filter and the
            // used list.
            UpdateJointElements();
        }
    }

    /// <summary>
    /// Выбранный тип оси трубопровода
    /// </summary>
    public TraceAxisKind SelectedTraceAxisKind
    {
        get => _selectedTraceAxisKind;
        set
        {
            // The provider is updated on every assignment, even when the value is unchanged.
            _selectedTraceAxisKind = value;
            InformationToRouteTraceProvider.SetTraceAxisKind(_selectedTraceAxisKind);
            OnPropertyChanged(nameof(SelectedTraceAxisKind));
        }
    }

    public bool RouteAndIncutUsingOnlyExistingAngles {
        get => _rotateToExistingAnglesOnly;
        set
        {
            _rotateToExistingAnglesOnly = value;
            OnPropertyChanged();
        }
    }
    
    public IReadOnlyList<IPointFixation> PointFixations => _pointFixationManager.PointFixations;

    public IPointFixation SelectedPointFixation
    {
        get => _selectedPointFixation;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _selectedPointFixation = value;
            OnPropertyChanged();
        }
    }
    
    public IReadOnlyList<UsedJointElementViewModel> UsedJointElementViewModels
    {
        get => _usedJointElementViewModels;
        private set
        {
            // Element-wise comparison: a new list holding the same view models in the same order
            // raises no notification.
            if (_usedJointElementViewModels.SequenceEqual(value))
            {
                return;
            }

            _usedJointElementViewModels = value;
            OnPropertyChanged();
        }
    }
    
    public ITraceRoutingProductsTreeViewModel AvailableJointElementsViewModel { get; }
    
    public IJointElementsSelectionProfilesViewModel JointElementsSelectionProfilesViewModel => _jointElementsSelectionProfilesViewModel;

    public bool IsRouting
    {
        get => _isRouting;
        set
        {
            _isRouting = value;
            OnPropertyChanged();
        }
    }

    public ICommand GetParametersFromOtherTrace { get; }
    
    public IInformationToRouteTraceProvider InformationToRouteTraceProvider { get; }

    /// <summary>
    /// Сохранить элементы соединений, которые использовались при последней ручной трассировке
    /// </summary>
    /// <param name="jointElements">Элементы соединений</param>
    public void SetUsedJointElements(IReadOnlyList<JointElementForJig> jointElements)
    {
        Guard.ThrowIf.Argument.IsNull(jointElements);
        // Replaces the used list with one entry per distinct axial joint element that has a
        // catalog name.
        UsedJointElementViewModels = CreateUsedJointElementViewModels(jointElements).AsReadOnly();
    }

    /// <summary>
    /// Получить элементы соединений, которые отображаются в списке использованных
    /// </summary>
    public ConstantList<TraceRoutingNamedProduct> GetUsedJointElementProducts()
    {
        // Keeps the order of the used list.
        return _usedJointElementViewModels.Select(usedJointElementViewModel => usedJointElementViewModel.JointElementProduct).ToConstantList();
    }

    /// <summary>
    /// Показать окно выбора трассы
    /// </summary>
    /// <param name="owner">Окно - владелец</param>
    public void ShowTraceSelectWindow(Window owner)
    {
        Guard.ThrowIf.Argument.IsNull(owner);

        SelectTraceWindow selectTraceWindow = new(_selectTraceViewModel);
        // Only an explicit true result applies the choice; false or null leaves the selection as
        // it was.
        if (_modalWindowService.ShowDialogOnOwner(selectTraceWindow, owner) == true)
        {
            // The dialog's selection is wrapped in a new view model carrying the
            // remove-from-recent callback, then goes through the SelectedProduct setter.
            SelectedProduct = _selectTraceViewModel.SelectedProduct != null
                ? new TraceProductViewModel(_selectTraceViewModel.SelectedProduct, RemoveRecentTraceProduct)
                : null;
        }
    }

    public void UpdatePointFixationsValues(in Position3D endTracePoint)
    {
        _pointFixationManager.UpdateValues(endTracePoint);
    }
    
    public void UpdatePointFixationsBasePoint(in Position3D constructionBasePoint)
    {
        _pointFixationManager.UpdateBasePoint(constructionBasePoint);
    }
    
    public void ChangePointFixationsBasePointKeepingFixedPositions(in Position3D constructionBasePoint)
    {
        _pointFixationManager.ChangeBasePointKeepingFixedPositions(constructionBasePoint);
    }

    public void SetSelectedSystemAndConstruction(TraceSystemAndConstruction systemAndConstruction)
    {
        // Rejects a default, uninitialized struct.
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized);
        
        // A system that is missing or not enabled falls back to the first system; an unknown
        // construction falls back to the sentinel item.
        UpdateSelectedTraceSystem(systemAndConstruction.SystemId.ModelObjectId);
        SelectedConstruction = FindConstructionItem(systemAndConstruction.ConstructionId);
    }

    public TraceSystemAndConstruction GetSelectedSystemAndConstruction()
    {
        // Inverse of SetSelectedSystemAndConstruction: the system is packed as a ProductId and the
        // construction as its instance ID.
        return new TraceSystemAndConstruction(
            new ProductId(SelectedTraceSystem.RepositoryObjectId),
            SelectedConstruction.ConstructionId);
    }

    private RoutedProductFilter GetProfileAndTraceProductFilter()
    {
        RoutedProductFilter filter = _jointElementsSelectionProfilesViewModel.ProductFilter;
        // With a trace product selected, the profile filter is narrowed to the joint elements that
        // fit it; otherwise the profile filter is returned unchanged.
        return _selectedProduct.AllowedJointElementIds is { } allowedIds
            ? filter.AddExplicitlyAllowedProductsFiltering(allowedIds)
            : filter;
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    
    Task IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithSystemOptionData>,
            AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.
        OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> eventPack)
    {
        // The event pack's contents are not inspected; every raise triggers a full refresh of the
        // system products.
        UpdateSystemProducts();
        return Task.CompletedTask;
    }

    private void UpdateSystemProducts()
    {
        // The ID is read before the selection is moved, so it can be restored after the update.
        ModelObjectId previouslySelectedAndValidSystemId = SelectedTraceSystem.RepositoryObjectId.Id;
        
        // Selection moves to the first system while the collection is refreshed, then is set back
        // by ID. This throws if TraceSystems is empty.
        SelectedTraceSystem = TraceSystems.First();
        
        _productsInfoUpdateManager.UpdateProjectProducts(_clientRepository.GetProductsWithSystemOptionData().Products);
        
        UpdateSelectedTraceSystem(previouslySelectedAndValidSystemId);
    }

    private void UpdateSelectedTraceSystem(ModelObjectId systemId)
    {
        // Only an enabled system with that ID is accepted; otherwise selection falls back to the
        // first system.
        if (TraceSystems.TryGetEnabled(systemId, out CategorizedProduct? newSelectedSystem))
        {
            SelectedTraceSystem = newSelectedSystem;
            return;
        }
        
        SelectedTraceSystem = TraceSystems.First();
    }
    
    private static ConstructionItem[] CreateConstructionItems(
        Constructions.Commands.ViewCurrentConstructionCandidates constructionCandidates)
    {
        // Candidates are sorted by path, and all sorted paths are gathered so that each display
        // name is computed with the full path set available.
        Constructions.Commands.ConstructionCandidate[] sortedConstructionCandidates =
            ConstructionCandidateOrder.CopySortedByPath(constructionCandidates.Candidates.AsReadOnly());
        ConstructionPath[] paths = new ConstructionPath[sortedConstructionCandidates.Length];
        for (int i = 0; i < sortedConstructionCandidates.Length; i++)
        {
            paths[i] = sortedConstructionCandidates[i].Path;
        }
        
        // One extra slot for the sentinel: 3 candidates give 4 items, with the sentinel at index 0
        // and candidate i at i + 1.
        ConstructionItem[] constructionItems = new ConstructionItem[sortedConstructionCandidates.Length + 1];
        constructionItems[0] = NoConstructionItem;
        for (int i = 0; i < sortedConstructionCandidates.Length; i++)
        {
            Constructions.Commands.ConstructionCandidate candidate = sortedConstructionCandidates[i];
            constructionItems[i + 1] = new ConstructionItem(
                candidate.Path.GetDisplayName(paths),
                candidate.Path.Text,
                candidate.ConstructionId);
        }

        return constructionItems;
    }
    
    private ConstructionItem FindConstructionItem(ProductInstanceId constructionId)
    {
        // Linear search in list order; the first item whose ID matches wins.
        foreach (ConstructionItem item in ConstructionItems.ToReadOnly())
        {
            if (item.ConstructionId == constructionId)
            {
                return item;
            }
        }

        return NoConstructionItem;
    }
    
    private TraceProductViewModel GetTraceProductViewModelOrThrow(ProductId traceId)
    {
        // Indexes the catalog with no existence check; callers filter by ContainsProduct first.
        return new TraceProductViewModel(_tracesCatalog.TraceProductInfos[traceId].ProductData, RemoveRecentTraceProduct);
    }

    /// <summary>
    /// A trace product the user removes from the recent list is no longer offered there.
    /// </summary>
    private void RemoveRecentTraceProduct(TraceProductViewModel traceProduct)
    {
        // View models without a ProductId are ignored.
        if (traceProduct.ProductId is { } productId)
        {
            _availableTraceProducts.Remove(productId);
        }
    }

    private void GetParametersFromOtherTraceCommand(object obj)
    {
        // The user picks a trace in the document; a cancelled or failed pick leaves everything
        // unchanged.
        if (!_traceSelector.TrySelectTraceFromDocument(out ProductInstanceId selectedTraceId))
        {
            return;
        }

        // Waits synchronously for the command result on the calling thread.
        ICommandResult<TraceSettings> settingsResult = _commandsClient
            .ExecuteCommandAsync(new GetTraceSettingsCommand(selectedTraceId)).WaitAndUnwrapException();
        if (!settingsResult.TryGetOutput(out TraceSettings traceSettings))
        {
            return;
        }

        // The trace's segment product is adopted only if the catalog has it and the current
        // profile allows it. The system and construction are applied either way.
        if (_tracesCatalog.ContainsProduct(traceSettings.SegmentId)
            && _jointElementsSelectionProfilesViewModel.ProductFilter.IsProductAllowed(traceSettings.SegmentId))
        {
            SelectedProduct = GetTraceProductViewModelOrThrow(traceSettings.SegmentId);
        }
        SetSelectedSystemAndConstruction(traceSettings.SystemAndConstruction);
    }
    
    private void OnSelectedJointElementsSelectionProfileChanged()
    {
        // Order matters. If the product was cleared, the SelectedProduct setter has already run
        // UpdateJointElements, so it is not repeated here.
        bool somethingDeselected = ResetSelectedTraceProductIfNotAllowed();
        UpdateTraceProductsAvailability();
        if (!somethingDeselected)
        {
            UpdateJointElements();
        }
    }

    private void UpdateJointElements()
    {
        // Можно было бы не сбрасывать выбранные сварочные элементы и просто удалять несовместимые при выборе нового
        // шаблона трубы. Но это привело бы к менее предсказуемому поведению (например, элементы соединений могли бы
        // быть выбраны при первом открытии окна на основе расположенных в проекте трубопроводов), поэтому сбрасываем.
        AvailableJointElementsViewModel.UpdateProducts(GetProfileAndTraceProductFilter());
        UpdateJointElementProductFilter();
        // Clearing the used list goes through the setter, which notifies only if the list was not
        // already empty.
        UsedJointElementViewModels = [];
    }
    
    private void UpdateJointElementProductFilter()
    {
        // Starts from the profile and trace product filter, then excludes every product the user
        // has unchecked in the tree.
        RoutedProductFilter filteringProductFilter =
            GetProfileAndTraceProductFilter().AddExplicitlyExcludedProductsFiltering(
                AvailableJointElementsViewModel.GetUncheckedProductIds());
        InformationToRouteTraceProvider.UpdateAllowedJointElements(
            filteringProductFilter, _jointElementsSelectionProfilesViewModel.ProductsByPriorityComparer);
    }
    
    private void UpdateTraceProductsAvailability()
    {
        // Both the recent list and the trace selection dialog get the same profile filter.
        RoutedProductFilter productFilter = _jointElementsSelectionProfilesViewModel.ProductFilter;
        _availableTraceProducts.SetProductFilter(productFilter);
        _selectTraceViewModel.SetProductFilter(productFilter);
    }

    /// <returns>true, если выбранная труба была удалена и более не применяется; false, если труба совместима, не
    /// выбрана вообще или выбран "любой" шаблон.</returns>
    private bool ResetSelectedTraceProductIfNotAllowed()
    {
        RoutedProductFilter productFilter = _jointElementsSelectionProfilesViewModel.ProductFilter;
        // Returns false when nothing is selected, when the selection has no ProductId, or when the
        // profile allows it.
        if (SelectedProduct?.ProductId is not { } productId
            || productFilter.IsProductAllowed(productId))
        {
            return false;
        }
        
        // Clearing goes through the setter, which also resets the joint element tree, the provider
        // filter and the used list.
        SelectedProduct = null;
        return true;
    }

    private SelectedTraceProduct CreateSelectedTraceProduct(TraceProductViewModel? traceProduct)
    {
        // No product or no ProductId gives null allowed IDs, which GetProfileAndTraceProductFilter
        // treats as no narrowing.
        if (traceProduct?.ProductId is not { } productId)
        {
            return new SelectedTraceProduct(traceProduct, AllowedJointElementIds: null);
        }
        
        // The trace's end connection point is what a fitting joint element must match.
        ConnectionPointParameters traceEndConnectionPoint =
            _tracesCatalog.TraceProductInfos[productId].TraceProductDescription.Geometry.EndConnectionPoint;

        ConstantSet<ProductId>.Builder allowedJointElementIds = ConstantSet.CreateBuilder<ProductId>(capacity: 0);
        foreach ((ProductId jointElementProductId, JointElementInfo jointElementInfo) in
                 _jointElementsCatalog.JointElementInfos)
        {
            ReadOnlyList<JointElement> jointElements = jointElementInfo.JointElements.ToReadOnly();
            // A joint element product is allowed if any of its elements has a To point
            // geometrically equal to that end point. A product with two elements, one matching, is
            // allowed.
            if (jointElements.Any(jointElement => 
                    jointElement.To.GeometryEquals(traceEndConnectionPoint)))
            {
                allowedJointElementIds.Add(jointElementProductId);
            }
        }
        
        return new SelectedTraceProduct(traceProduct, allowedJointElementIds.MoveToConstant());
    }
    
    private ConstantList<UsedJointElementViewModel> CreateUsedJointElementViewModels(
        IReadOnlyList<JointElementForJig> jointElements)
    {
        // Deduplicates by product ID and keeps the order of first occurrence: elements A, B, A
        // give entries A, B.
        HashSet<ProductId> processedJointElements = [];
        ConstantList<UsedJointElementViewModel>.Builder usedJointElementViewModels = ConstantList.CreateBuilder<UsedJointElementViewModel>(capacity: 0);
        
        foreach (JointElementForJig jointElement in jointElements.ToReadOnly())
        {
            // Entries without an axial joint element are skipped.
            if (jointElement.AxialJointElement == null)
            {
                continue;
            }

            ProductId jointElementId = jointElement.AxialJointElement.JointElement.ProductId;
            if (!processedJointElements.Add(jointElementId))
            {
                continue;
            }

            // An ID with no catalog name still counts as processed but gets no entry.
            if (_jointElementsCatalog.TryGetJointElementProductName(jointElementId, out string? jointElementName))
            {
                usedJointElementViewModels.Add(new UsedJointElementViewModel(new TraceRoutingNamedProduct(jointElementId, jointElementName)));
            }
        }

        return usedJointElementViewModels.MoveToConstant();
    }
    
    /// <summary>
    /// Kept as one value so the view model and its allowed joint element IDs are always replaced
    /// together.
    /// </summary>
    private readonly record struct SelectedTraceProduct(
        TraceProductViewModel? ViewModel,
        ConstantSet<ProductId>? AllowedJointElementIds);
}
