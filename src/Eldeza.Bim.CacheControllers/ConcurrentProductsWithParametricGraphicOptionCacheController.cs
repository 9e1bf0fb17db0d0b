/*
 * Maps product descriptions with a parametric graphic to that graphic's data, keyed by the model
 * part of each description's Id. ConfigureRouter selects the descriptions in the collection type
 * that CreateData consumes.
 */
namespace Eldeza.Bim.CacheControllers
{
    using System.Collections.Generic;
    using System.Linq;
    using Eldeza.Bim.Descriptions;
    using Eldeza.DataCacheControllers;
    using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
    using Eldeza.DescriptionRouters.DescriptionRouters;
    using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
    using Eldeza.Functional;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.PredefinedFamilies;

    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithParametricGraphicOptionCacheController
        : IConcurrentRepositoryCacheController<
            IReadOnlyCollection<IProductWithParametricGraphicDescription>,
            IParametricGraphicProductsData>
    {
        public IParametricGraphicProductsData CreateData(IReadOnlyCollection<IProductWithParametricGraphicDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // The key is Id.ModelId rather than the whole Id. Two descriptions with the same
            // ModelId make ToDictionary throw, even if their full Ids differ.
            return new ParametricGraphicProductsData(
                data.ToDictionary(
                    d => d.Id.ModelId,
                    d => d.ParametricGraphic.Data));
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithParametricGraphicDescription>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            // No filter is applied here, so every product matching this description type is
            // selected. SelectLightweight keeps only the first element of the resulting tuple.
            return router
                .With(
                    (IRepositoryContentSelector selector) => selector.SelectProducts<IProductWithParametricGraphicDescription>())
                .SelectLightweight(
                    data => data.Item1);
        }
    }
}
