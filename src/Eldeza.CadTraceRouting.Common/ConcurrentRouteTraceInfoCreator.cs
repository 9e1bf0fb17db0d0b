/*
 * Gathers everything needed to insert a trace into a view into one RouteTraceInfo. It reads joint
 * element and trace product catalogs from the repository commands client, leaving out the target
 * product, and pairs each entry with its product data cache entry. It adds recent trace products
 * from project user data, the selectable systems with the view's current system preselected, the
 * view's current level and the joint element selection profiles. CreateAsync awaits each source
 * one after another and combines the results.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Pipe.Events;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.CadTraceRouting.Common;
using Eldeza.CadTraceRouting.Common.UserData;

namespace Eldeza.CadTraceRouting.Common;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRouteTraceInfoCreator : IConcurrentRouteTraceInfoCreator
{
	private readonly IConcurrentClientRepository _clientRepository;

	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	
	private readonly IConcurrentProjectUserDataManager _projectUserDataManager;

	private readonly IConcurrentDataCacheWithCreation<IProductData> _productDataCache;

	public ConcurrentRouteTraceInfoCreator(
		IConcurrentClientRepository clientRepository,
		IConcurrentRepositoryCommandsClient commandsClient,
		IConcurrentProjectUserDataManager projectUserDataManager,
		IConcurrentDataCacheWithCreation<IProductData> productDataCache)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCache);
		Guard.ThrowIf.Argument.IsNull(clientRepository);
		Guard.ThrowIf.Argument.IsNull(commandsClient);
		Guard.ThrowIf.Argument.IsNull(projectUserDataManager);

		_clientRepository = clientRepository;
		_commandsClient = commandsClient;
		_projectUserDataManager = projectUserDataManager;
		_productDataCache = productDataCache;
	}

	/// <summary>
	/// Each source is awaited in turn, not concurrently. The recent trace products are read
	/// synchronously and are not filtered against the target product, unlike the two catalogs.
	/// </summary>
	public async CadTask<RouteTraceInfo> CreateAsync(ProductId targetProductId, ViewId viewIdToTraceInsert)
	{
		var jointElementsCatalog = await GetJointElementsCatalogAsync(targetProductId);
		var tracesCatalog = await GetTracesCatalogAsync(targetProductId);
		var recentUsedTracesWithGeometry = _projectUserDataManager.GetRecentTraceProducts();
		var traceProducts = new TraceProductsInfo(tracesCatalog, recentUsedTracesWithGeometry);
		var traceSystems = await GetTraceSystemsAsync(targetProductId, viewIdToTraceInsert);
		var traceLevels = new TraceLevelsInfo(await GetCurrentLevelIdAsync(viewIdToTraceInsert));
		var jointElementsSelectionProfilesData = await _commandsClient.GetJointElementsSelectionProfiles();

		return new RouteTraceInfo(
			targetProductId,
			jointElementsCatalog,
			traceProducts,
			traceSystems,
			traceLevels,
			jointElementsSelectionProfilesData);
	}

	/// <summary>
	/// The target product is skipped so it never appears in its own joint element catalog. The
	/// builder is sized to the full count, so it keeps one spare slot when the target is present:
	/// for example, 5 products with one matching the target give 4 entries.
	/// </summary>
	private async CadTask<JointElementsCatalog> GetJointElementsCatalogAsync(ProductId excludedProductId)
	{
		var jointElements = await _commandsClient.GetJointElements();
		var jointElementsBuilder = ConstantDictionary.CreateBuilder<ProductId, JointElementInfo>(jointElements.Count);
		foreach (var (product, jointElementsOfProduct) in jointElements)
		{
			var traceProductId = product.Id;
			if (traceProductId == excludedProductId)
				continue;

			// The entry comes from the shared product data cache and is added there if the id is
			// not yet present.
			var dataCacheEntry = _productDataCache.GetOrAddDataCacheEntry(traceProductId.AsUntyped());
			jointElementsBuilder.Add(traceProductId, new JointElementInfo(dataCacheEntry, product, jointElementsOfProduct));
		}

		return new JointElementsCatalog(jointElementsBuilder.MoveToConstant());
	}

	/// <summary>
	/// Uses the same exclusion and cache pairing as GetJointElementsCatalogAsync, but the source is
	/// the trace product descriptions.
	/// </summary>
	private async CadTask<TracesCatalog> GetTracesCatalogAsync(ProductId excludedProductId)
	{
		var traces = await _commandsClient.GetTraceProductDescriptions();
		var tracesBuilder = ConstantDictionary.CreateBuilder<ProductId, TraceInfo>(traces.Count);
		foreach (var trace in traces)
		{
			var traceProductId = trace.Id;
			if (traceProductId == excludedProductId)
				continue;

			var dataCacheEntry = _productDataCache.GetOrAddDataCacheEntry(traceProductId.AsUntyped());
			tracesBuilder.Add(traceProductId, new TraceInfo(dataCacheEntry, trace));
		}

		return new TracesCatalog(tracesBuilder.MoveToConstant());
	}

	private async CadTask<TraceSystemsInfo> GetTraceSystemsAsync(ProductId targetProductId, ViewId viewIdToTraceInsert)
	{
		// The choices are built from two sources: project products with system option data, headed
		// by a no-system element, and standard system products from the repository. The target's
		// model is excluded from both, and the result is ordered with SystemProductsComparer.
		var traceSystems = new ProjectAndStandardProductCollectionBuilder()
			.SetProjectProducts(new CategorizedProductsBuilder(Strings.ProjectComponents)
				.SetEmptyElement(Strings.NoSystem)
				.SetProducts(_clientRepository.GetProductsWithSystemOptionData())
			)
			.SetStandardProducts<ISystem>(_clientRepository)
			.Exclude(targetProductId.ModelId)
			.SetComparer(new SystemProductsComparer())
			.Build();

		var selectedSystem = await GetSelectedTraceSystemAsync(viewIdToTraceInsert, traceSystems);

		// Falls back to the first entry of the built collection when the view reports no usable
		// current system.
		return new TraceSystemsInfo(traceSystems, selectedSystem ?? traceSystems.First());
	}

	private async CadTask<CategorizedProduct?> GetSelectedTraceSystemAsync(
		ViewId viewIdToTraceInsert,
		ProjectAndStandardProductCollection traceSystems)
	{
		// Execution resumes on the CAD thread before the result is read and the system collection
		// is queried.
		var commandResult = await _commandsClient.ExecuteCommandAsync(new GetCurrentTraceSystemCommand(viewIdToTraceInsert))
			.ContinueOnCadThread();

		CategorizedProduct? result = null;
		// The result stays null when the command gives no output or when the reported system is
		// not an enabled entry, for example when it was excluded as the target's model.
		if (commandResult.TryGetOutput(out ProductId systemProductId))
			result = traceSystems.TryGetEnabled(systemProductId.ModelObjectId, out var projectProduct) ? projectProduct : null;

		return result;
	}

	private async CadTask<FamilyId> GetCurrentLevelIdAsync(ViewId viewIdToTraceInsert)
	{
		var commandResult = await _commandsClient.ExecuteCommandAsync(new GetCurrentLevelCommand(viewIdToTraceInsert))
			.ContinueOnCadThread();

		// The return value is ignored, so a missing output yields the default FamilyId instead of
		// an error.
		commandResult.TryGetOutput(out FamilyId result);
		return result;
	}
}
