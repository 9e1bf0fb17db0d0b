/*
 * Generic form of the documentation set controller: the router step and the per-set cache lookup
 * are fixed here, while the set data type and the project result type are left to type arguments.
 * CreateData resolves each documentation set description to an entry in the TSetData cache and
 * hands the finished list to CreateProjectData, which builds the TProjectData value.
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

internal abstract partial class ConcurrentProjectDocumentationSetsDataCacheControllerBase<
		TSetData, TProjectData>
	: IConcurrentRepositoryCacheController<IReadOnlyCollection<IDocumentationSetDescription>, TProjectData>
	where TSetData : class
	where TProjectData : class
{
	private readonly IConcurrentCacheAccess<TSetData> _setDataCacheAccess;

	protected ConcurrentProjectDocumentationSetsDataCacheControllerBase(
		IConcurrentCacheAccess<TSetData> setDataCacheAccess)
	{
		Argument.IsNull(setDataCacheAccess);
		_setDataCacheAccess = setDataCacheAccess;
	}


	public TProjectData CreateData(
		IReadOnlyCollection<IDocumentationSetDescription>
			documentationSets)
	{
		Argument.IsNull(documentationSets);
		
		// One entry is added per description, so the input count is the exact capacity; duplicate
		// Ids each get their own element.
		var setDataCacheEntries =
			ConstantList.CreateBuilder<IDataCacheEntry<TSetData>>(
				documentationSets.Count);

		foreach (IDocumentationSetDescription setDescription in 
		         documentationSets)
		{
			setDataCacheEntries.Add(
				_setDataCacheAccess.GetOrAddDataCacheEntry(
					new InstanceId(
						setDescription.Id)));
		}

		// CreateProjectData receives the list only after every lookup has been done.
		return CreateProjectData(setDataCacheEntries.MoveToConstant());
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<IDocumentationSetDescription>>
		ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Argument.IsNull(router);
		
		return router.With(selector =>
				selector.SelectProducts<
					IDocumentationSetDescription>())
			.SelectLightweight(data => data.Item1);
	}
}
