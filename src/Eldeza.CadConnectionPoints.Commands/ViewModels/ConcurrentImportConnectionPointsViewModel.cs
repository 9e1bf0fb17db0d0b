/*
 * Pairs each given sketch name with a connection-point choice drawn from one product collection
 * built from the repository. It refreshes that collection on data-cache change events in the same
 * way as the add view model. The rows are built once in the constructor, and all of them share the
 * same collection instance, so a refresh reaches every row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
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
using Prisarix.Extensions;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentImportConnectionPointsViewModel : INotifyPropertyChanged, IConcurrentImportConnectionPointsViewModel,
	IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithConnectionPointOptionData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
	private readonly IConcurrentClientRepository _clientRepository;
	private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;
	private readonly IReadOnlyList<string> _sketchNames;

	public ConcurrentImportConnectionPointsViewModel(
		IConcurrentClientRepository clientRepository,
		ModelId targetProductId,
		IReadOnlyList<string> sketchNames)
	{
		// The target product id is not checked here; it goes straight to the helper and the update
		// manager.
		Guard.ThrowIf.Argument.IsNull(sketchNames);
		Guard.ThrowIf.Argument.IsNull(clientRepository);
		_clientRepository = clientRepository;
		AllConnectionPointsProducts = ProjectAndStandardProductCollectionBuilderHelper.CreateProductCollection<ISpaceConnectionPoint>(clientRepository,
			clientRepository.GetProductsWithConnectionPointOptionData, targetProductId);
		_productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(AllConnectionPointsProducts,
			targetProductId, ModelsRepository.BasicData.Resources.Strings.ProjectComponents);
		_sketchNames = sketchNames;
		// Must run after _sketchNames and AllConnectionPointsProducts are set, because it reads
		// both.
		InitDataRows();
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public IReadOnlyList<SketchToPointRowViewModel> SketchToPointList { get; private set; }
	public ProjectAndStandardProductCollection AllConnectionPointsProducts { get; }

	/// <summary>
	/// Updates the collection the rows already hold, but never rebuilds SketchToPointList. Rows
	/// created at construction stay the only rows.
	/// </summary>
	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		_productsInfoUpdateManager.UpdateProjectProducts(_clientRepository.GetProductsWithConnectionPointOptionData().Products);

		OnPropertyChanged(nameof(AllConnectionPointsProducts));

		return Task.CompletedTask;
	}

	[MemberNotNull(nameof(SketchToPointList))]
	private void InitDataRows()
	{
		// Each row picks the first product on construction, which fails on an empty collection, so
		// no products means no rows at all.
		if (AllConnectionPointsProducts.IsEmpty())
		{
			SketchToPointList = [];

			return;
		}

		// For example, names "A", "B" and "C" with a non-empty collection give three rows, each
		// starting on the collection's first product.
		SketchToPointList = _sketchNames
			.Select(name => new SketchToPointRowViewModel(name, AllConnectionPointsProducts))
			.ToList();
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
