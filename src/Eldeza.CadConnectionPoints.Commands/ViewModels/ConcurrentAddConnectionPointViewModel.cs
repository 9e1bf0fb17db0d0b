/*
 * Exposes a product collection from which a connection point can be picked, plus the current pick.
 * It keeps the collection in step with the repository on data-cache change events. The same
 * collection instance is given to an update manager, and each event re-reads the repository's
 * products and passes them to that manager.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentAddConnectionPointViewModel : INotifyPropertyChanged, IConcurrentAddConnectionPointViewModel,
	IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithConnectionPointOptionData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
	private readonly IConcurrentClientRepository _clientRepository;
	private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;
	private CategorizedProduct _selectedConnectionPointProduct;

	public ConcurrentAddConnectionPointViewModel(IConcurrentClientRepository clientRepository, ModelId targetProductId)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository);

		_clientRepository = clientRepository;
		// The helper receives the repository method as a delegate rather than its result, together
		// with the target product id.
		AllConnectionPointsProducts = ProjectAndStandardProductCollectionBuilderHelper.CreateProductCollection<ISpaceConnectionPoint>(clientRepository,
			clientRepository.GetProductsWithConnectionPointOptionData, targetProductId);

		// Starts on the first entry; with an empty collection FirstOrDefault yields null even
		// though the field is declared non-nullable.
		_selectedConnectionPointProduct = AllConnectionPointsProducts.FirstOrDefault();

		// Shares the same collection instance, so the update manager works on the collection the
		// view exposes.
		_productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(AllConnectionPointsProducts,
			targetProductId,
			ModelsRepository.BasicData.Resources.Strings.ProjectComponents);
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public ProjectAndStandardProductCollection AllConnectionPointsProducts { get; }

	public CategorizedProduct SelectedConnectionPointProduct
	{
		get => _selectedConnectionPointProduct;
		// Raises PropertyChanged on every set, even when the value is unchanged.
		set
		{
			_selectedConnectionPointProduct = value;
			OnPropertyChanged(nameof(SelectedConnectionPointProduct));
		}
	}

	/// <summary>
	/// Runs synchronously and returns an already completed Task. The pack is not read: each event
	/// triggers a full re-read of the repository's products.
	/// </summary>
	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		_productsInfoUpdateManager.UpdateProjectProducts(_clientRepository.GetProductsWithConnectionPointOptionData().Products);

		// The collection reference does not change, so this notification is what prompts bindings
		// to re-read it.
		OnPropertyChanged(nameof(AllConnectionPointsProducts));

		return Task.CompletedTask;
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
