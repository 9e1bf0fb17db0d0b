/*
 * Builds a TableTemplate for each product that has a table template description. The description's
 * roots, columns, rows, cells, merged regions and text styles are copied into a
 * TableTemplateBuildInput, which is then handed to the injected template builder. The router
 * passes only descriptions with at least one root, so CreateData does not receive a rootless
 * description through it.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.ProfileDataBuilding;

namespace Eldeza.Bim.CacheControllers.Tables;

[ProductDataCacheController]
internal sealed class ConcurrentTableTemplateDataCacheController
	: IConcurrentProductCacheController<IProductWithTableTemplateDescription, TableTemplate>
{
	/// <summary>
	/// Does the actual template construction; this controller only assembles its input.
	/// </summary>
	private readonly IConcurrentTableTemplateBuilder _templateBuilder;

	public ConcurrentTableTemplateDataCacheController(IConcurrentTableTemplateBuilder templateBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));

		_templateBuilder = templateBuilder;
	}

	public TableTemplate CreateData(IProductWithTableTemplateDescription data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));

		// The description's collections are passed through unchanged, in the order the
		// TableTemplateBuildInput constructor takes them.
		TableTemplateBuildInput buildInput = new TableTemplateBuildInput(data.Roots,
		                                                                 data.Columns,
		                                                                 data.Rows,
		                                                                 data.Cells,
		                                                                 data.MergedRegions,
		                                                                 data.TextStyles);

		return _templateBuilder.Build(buildInput);
	}

	public IProductDescriptionRouter<IProductWithTableTemplateDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// The Roots filter runs after the projection, so it tests the product description itself.
		// A product with zero roots gets no template.
		return router.ForProducts<IProductWithTableTemplateDescription>()
		             .SelectLightweight(tuple => tuple.Item2)
		             .WhereLightweight(description => description.Roots.Count > 0);
	}
}
