/*
 * Defines the add-building view model contract. It combines change notification with subscription
 * to data cache changes of building-option product data, published by timer and raised on the UI
 * thread, as its strategy type arguments name.
 */
using System.ComponentModel;

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductSelectionSet;

namespace Eldeza.CadBuilding.Commands.ViewModels
{
	public interface IConcurrentAddBuildingViewModel
		: INotifyPropertyChanged,
		IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithBuildingOptionData>,
									AnyLevelDataCacheChangedEventArgs,
									IPublicationByTimerStrategy,
									IUIThreadRaiseExecutorStrategy>
	{
		ProjectAndStandardProductCollection AllBuildingProducts { get; }
		/// <summary>
		/// Nullable because the product list can be empty.
		/// </summary>
		CategorizedProduct? SelectedBuildingProduct { get; set; }
		string Name { get; set; }
	}
}
