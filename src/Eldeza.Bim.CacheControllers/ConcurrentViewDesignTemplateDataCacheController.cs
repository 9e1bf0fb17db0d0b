/*
 * Builds a view design template for each DWG view template product. The router pairs each template
 * description with its graphical layout instances. CreateData feeds both into a fluent
 * DwgViewTemplateDataBuilder, copying the description's layout matchers and filters, and names the
 * result after the template.
 */
using System.Linq;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Functional;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;

namespace Eldeza.Bim.CacheControllers
{
    [ProductDataCacheController]
    sealed class ConcurrentViewDesignTemplateDataCacheController : IConcurrentProductCacheController<
        DataForDwgViewTemplateCreation, ViewDesignTemplate>
    {
        public ViewDesignTemplate CreateData(DataForDwgViewTemplateCreation data)
        {
            // The deconstruction order, description first and then layouts, matches the
            // constructor order used in ConfigureRouter.
            var (templateDescription, graphicalLayouts) = data;
            // Each layout is reduced to its plain name string and its layout. The template's Id
            // becomes the ProductId of the result.
            return new DwgViewTemplateDataBuilder()
              .WithGraphicalLayouts(graphicalLayouts.Select(l => new NamedViewTemplateGraphicalLayout(l.Name.Name, l.GraphicalLayout)))
              .WithGraphicalLayoutMatchers(templateDescription.LayoutMatchers)
              .WithInstanceFilters(templateDescription.InstanceFilters)
              .WithFamilyFilters(templateDescription.FamilyFilters)
              .WithPropertyFilters(templateDescription.PropertyFilters)
              .WithFiltersByReferencedObject(templateDescription.FiltersByReferencedObject)
              .Build(new ModelsRepository.DataProvider.ProductId(templateDescription.Id), templateDescription.Name.Name);
        }

        /// <summary>
        /// Selects template product descriptions together with their graphical layout instances.
        /// Here d.Item1 holds the instances and d.Item2.Item2 the description; they are swapped
        /// into the constructor's order.
        /// </summary>
        public IProductDescriptionRouter<DataForDwgViewTemplateCreation> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
            return router.ForProducts<IDwgViewTemplateProductDescription>()

                .With(selector => selector.SelectInstances<IDwgViewGraphicalLayoutProductInstanceDescription>())

                .SelectLightweight(d => new DataForDwgViewTemplateCreation(d.Item2.Item2, d.Item1));
        }
    }
}
