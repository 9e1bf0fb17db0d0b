using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductCategorization.Data;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

/// <summary>
/// One row per imported sketch, each choosing from the shared components with a connection point
/// option, refreshed on data cache changes on the UI thread.
/// </summary>
public interface IConcurrentImportConnectionPointsViewModel
	: INotifyPropertyChanged,
	IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithConnectionPointOptionData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
	ProjectAndStandardProductCollection AllConnectionPointsProducts { get; }
	IReadOnlyList<SketchToPointRowViewModel> SketchToPointList { get; }
}
