using System.ComponentModel;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductCategorization.Data;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

/// <summary>
/// The components with a connection point option to choose from, refreshed on data cache changes
/// on the UI thread.
/// </summary>
public interface IConcurrentAddConnectionPointViewModel
	: INotifyPropertyChanged,
	IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithConnectionPointOptionData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
	ProjectAndStandardProductCollection AllConnectionPointsProducts { get; }
	CategorizedProduct? SelectedConnectionPointProduct { get; set; }
}
