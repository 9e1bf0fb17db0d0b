/*
 * View model for the add-room dialog. It exposes the room product list, the selected product,
 * name, number, height and offset settings, and each setter raises PropertyChanged. Height starts
 * from the stored user value or 3 m, and every change is written back to user data. As a
 * data-cache event subscriber, raised on a timer and on the UI thread, OnRaise refreshes project
 * products in the existing collection and announces AllRoomProducts again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.CadRoom.Commands.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentAddRoomViewModel : IConcurrentAddRoomViewModel,
                                                 IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithRoomOptionData>, AnyLevelDataCacheChangedEventArgs,
                                                     IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Used only when no stored room height can be read.
    /// </summary>
    private static readonly Length DefaultRoomHeight = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3));

    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentUserDataManager _userDataManager;

    private CategorizedProduct _selectedRoomProduct;
    private string _name;
    private string _number;
    private Length _height;
    private bool _isOffsetEnabled;
    private Meter _offset;
    /// <summary>
    /// Wraps AllRoomProducts so that later refreshes update that same collection instance.
    /// </summary>
    private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;

    public ConcurrentAddRoomViewModel(IConcurrentClientRepository clientRepository,
                                      IConcurrentUserDataManager userDataManager,
                                      ModelId targetProductId,
                                      bool viewHasCurrentConstruction)
    {
        // Text fields start empty so bindings never read null, and the setters also reject null.
        _name = string.Empty;
        _number = string.Empty;
        _offset = Meter.Zero;
        
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        _clientRepository = clientRepository;

        _userDataManager = userDataManager;

        // Offset availability is fixed for the dialog's lifetime. Enabled starts with the same
        // value but can be toggled afterwards.
        IsOffsetAvailable = viewHasCurrentConstruction;
        _isOffsetEnabled = viewHasCurrentConstruction;

        // Builds the collection of IRoom products, passing the repository method as the data
        // source and targetProductId.
        AllRoomProducts = ProjectAndStandardProductCollectionBuilderHelper.CreateProductCollection<IRoom>(clientRepository,
                                                                                                          clientRepository.GetProductsWithRoomOptionData,
                                                                                                          targetProductId);

        // The first product is preselected, which is null when the collection is empty.
        _selectedRoomProduct = AllRoomProducts.FirstOrDefault();

        _productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(AllRoomProducts, targetProductId,
                                                                          Strings.ProjectComponents);
        

        // If TryGetRoomHeight fails, the dialog starts at DefaultRoomHeight.
        _height = _userDataManager.TryGetRoomHeight(out var userHeight)
            ? userHeight
            : DefaultRoomHeight;
    }

    public ProjectAndStandardProductCollection AllRoomProducts { get; }
    public CategorizedProduct SelectedRoomProduct
    {
        get => _selectedRoomProduct;
        set
        {
            _selectedRoomProduct = value;
            OnPropertyChanged();
        }
    }

    public string Number
    {
        get => _number;
        set
        {
            // Null is rejected here, while an empty string is accepted.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _number = value;
            OnPropertyChanged();
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _name = value;
            OnPropertyChanged();
        }
    }

    public Length Height
    {
        get => _height;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            
            _height = value;
            // Persisted on every assignment, so the next dialog opens with the last height
            // entered.
            _userDataManager.SetRoomHeight(value);
            OnPropertyChanged();
        }
    }

    public bool IsOffsetAvailable { get; }
    public bool IsOffsetEnabled
    {
        get => _isOffsetEnabled;
        set
        {
            _isOffsetEnabled = value;
            OnPropertyChanged();
        }
    }

    public Meter Offset
    {
        get => _offset;
        set
        {
            _offset = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Reloads project room products and updates the existing collection in place. It then raises a
    /// change for AllRoomProducts so bindings read it again. SelectedRoomProduct is left unchanged.
    /// </summary>
    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        _productsInfoUpdateManager.UpdateProjectProducts(_clientRepository.GetProductsWithRoomOptionData().Products);
        OnPropertyChanged(nameof(AllRoomProducts));

        return Task.CompletedTask;
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    
    /// <summary>
    /// CallerMemberName supplies the calling setter's property name when no name is passed.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
