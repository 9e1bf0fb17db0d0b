/*
 * Maps the project's leader template product descriptions to entries in the outdated leader
 * template data cache and wraps them in ProjectOutdatedLeaderTemplatesData. ConfigureRouter
 * selects every leader template product, and CreateData looks up or adds one cache entry per
 * description, keyed by an InstanceId made from its Id.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers;
 
[RepositoryDataCacheController]
internal sealed class ConcurrentProjectOutdatedLeaderTemplatesDataCacheController
	: IConcurrentRepositoryCacheController<
		IReadOnlyCollection<ILeaderTemplateProductDescription>,
		IProjectOutdatedLeaderTemplatesData>
{
	/// <summary>
	/// Entries come from this cache, not the product data cache, so the result refers to
	/// outdated-template data for each template.
	/// </summary>
	private readonly IConcurrentCacheAccess<IOutdatedLeaderTemplateData> _outdatedLeaderTemplateDataCacheAccess;

	public ConcurrentProjectOutdatedLeaderTemplatesDataCacheController(
		IConcurrentCacheAccess<IOutdatedLeaderTemplateData> outdatedLeaderTemplateDataCacheAccess)
	{
		Argument.IsNull(outdatedLeaderTemplateDataCacheAccess);
		_outdatedLeaderTemplateDataCacheAccess = outdatedLeaderTemplateDataCacheAccess;
	}

	public IProjectOutdatedLeaderTemplatesData CreateData(
		IReadOnlyCollection<ILeaderTemplateProductDescription>
			data)
	{
		Argument.IsNull(data);
		
		// Starts with zero capacity and grows as entries are added, one per input description;
		// empty input yields an empty list.
		var outdatedLeaderTemplateDataCacheEntryBuilder =
			ConstantList.CreateBuilder<IDataCacheEntry<IOutdatedLeaderTemplateData>>(0);

		foreach (ILeaderTemplateProductDescription leaderTemplateDescription in data)
		{
			outdatedLeaderTemplateDataCacheEntryBuilder.Add(
				_outdatedLeaderTemplateDataCacheAccess.GetOrAddDataCacheEntry(
					new InstanceId(leaderTemplateDescription.Id)));
		}

		return new ProjectOutdatedLeaderTemplatesData(
			outdatedLeaderTemplateDataCacheEntryBuilder.MoveToConstant());
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<ILeaderTemplateProductDescription>> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Argument.IsNull(router);

		// Passes the selected descriptions on as they are, taking only Item1 of the routed data.
		return router.With(
				selector =>
					selector.SelectProducts<
						ILeaderTemplateProductDescription>())
			.SelectLightweight(data => data.Item1);
	}
}
