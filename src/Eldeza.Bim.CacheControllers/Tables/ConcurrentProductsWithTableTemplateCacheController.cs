/*
 * Keeps one repository-wide set with the ids of products that have at least one table template.
 * The router passes only those product descriptions. CreateData wraps each description's Id in a
 * ProductId and collects the results into a constant set.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Bim.CacheControllers.Tables;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithTableTemplateCacheController
	: IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithTableTemplatePresenceDescription>, ProductsWithTableTemplateData>
{
	public ProductsWithTableTemplateData CreateData(IReadOnlyCollection<IProductWithTableTemplatePresenceDescription> data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));

		// Gives an empty set when no product has templates. A duplicate id would appear only once,
		// since the result is a set.
		return new ProductsWithTableTemplateData(data.ToConstantSet(description => new ProductId(description.Id)));
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithTableTemplatePresenceDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// Products with a TableTemplates count of zero are filtered out here, so CreateData never
		// sees them. Item1 is the filtered product collection.
		return router
			.With<IProductWithTableTemplatePresenceDescription>(selector => selector.SelectProducts<IProductWithTableTemplatePresenceDescription>().WhereLightWeight(description => description.TableTemplates.Count > 0))
			.SelectLightweight((tuple) => tuple.Item1);
	}
}
