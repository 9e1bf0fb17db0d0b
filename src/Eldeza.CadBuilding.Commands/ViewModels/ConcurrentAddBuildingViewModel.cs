/*
 * Holds the add-building dialog state: the building products from the project and standard sets,
 * the chosen product and the entered name. The constructor builds the product list from the client
 * repository for the target product and preselects its first entry. An update manager is bound to
 * that same collection. When a data cache change arrives, OnRaise fetches the building products
 * again and passes them to the manager, then announces AllBuildingProducts so bindings refresh.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Eldeza.ProductSelectionSet;

namespace Eldeza.CadBuilding.Commands.ViewModels
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	public sealed class ConcurrentAddBuildingViewModel : IConcurrentAddBuildingViewModel
	{
		private readonly IConcurrentClientRepository _clientRepository;

		private CategorizedProduct _selectedBuildingProduct;
		private string _name;

		private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;

		public ConcurrentAddBuildingViewModel(IConcurrentClientRepository clientRepository, ModelId targetProductId)
		{
			// Starts empty rather than null because the Name setter rejects null.
			_name = string.Empty;

			clientRepository.ThrowIfArgumentNull();
			_clientRepository = clientRepository;

			AllBuildingProducts = ProjectAndStandardProductCollectionBuilderHelper.CreateProductCollection<IBuilding>(
				clientRepository,
				clientRepository.GetProductsWithBuildingOptionData,
				targetProductId);

			_productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(
				AllBuildingProducts,
				targetProductId,
				Eldeza.ModelsRepository.BasicData.Resources.Strings.ProjectComponents);

			// Assigned through the property so PropertyChanged fires. The value is null when the
			// collection is empty.
			SelectedBuildingProduct = AllBuildingProducts.FirstOrDefault();
		}

		public ProjectAndStandardProductCollection AllBuildingProducts { get; }

		public CategorizedProduct? SelectedBuildingProduct
		{
			get => _selectedBuildingProduct;
			set
			{
				// Accepts null, for example when the list is empty or the selection is cleared.
				_selectedBuildingProduct = value!;
				OnPropertyChanged();
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				value.ThrowIfArgumentNull();
				_name = value;
				OnPropertyChanged();
			}
		}

		public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
		{
			_productsInfoUpdateManager.UpdateProjectProducts(
				_clientRepository.GetProductsWithBuildingOptionData()
					.Products);

			// The collection instance stays the same, so the property name is passed explicitly to
			// make bindings read it again.
			OnPropertyChanged(nameof(AllBuildingProducts));
			return Task.CompletedTask;
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the calling property's name, for example "Name" from the Name
		/// setter.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string propertyName = null!) => PropertyChanged?.Invoke(this, new(propertyName));
	}
}
