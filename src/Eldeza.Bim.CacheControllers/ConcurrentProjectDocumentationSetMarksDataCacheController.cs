/*
 * Collects the marks of all documentation set products and turns them into mark suggestions.
 * Unlike the other controllers here it takes no cache access: CreateData works only on the strings
 * the router supplies.
 */
using System.Collections.Generic;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.Documentation;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProjectDocumentationSetMarksDataCacheController
	: IConcurrentRepositoryCacheController<IReadOnlyCollection<string>,
		ProjectDocumentationSetMarksData>
{
	public ProjectDocumentationSetMarksData CreateData(
		IReadOnlyCollection<string> data)
	{
		Argument.IsNull(data);
		return new ProjectDocumentationSetMarksData(
			DocumentationSetMarkSuggestions.Create(data));
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<string>>
		ConfigureRouter(
			IRepositoryDescriptionRouterWithNoneData router)
	{
		Argument.IsNull(router);

		// Each selected documentation set product is reduced to its DocumentationSet.Mark string,
		// and the outer projection keeps only that collection of marks (Item1).
		return router
			.With(
				selector => 
					selector
						.SelectProducts<Bim.Descriptions
							.IDocumentationSetProductDescription>()
						.SelectLightweight(data => data.DocumentationSet.Mark))
			.SelectLightweight(data => data.Item1);
	}
}
