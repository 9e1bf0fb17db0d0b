/*
 * Builds the blacklist data a view keeps against view templates: the product instance ids excluded
 * from template-applied leaders and those excluded from template-applied graphic symbols, each
 * reduced to an id sequence and turned into its own constant set. ConfigureRouter picks which
 * descriptions reach CreateData: blacklist view descriptions under any product, with the product
 * part dropped.
 */
using System.Linq;
using Eldeza.DataCacheControllers;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    internal sealed class ConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheController :
        IConcurrentViewCacheController<IDwgViewBlacklistsForViewTemplateDescription,
            ISpaceDwgViewBlacklistsForViewTemplate>
    {
        #region ICacheController

        /// <summary>
        /// The two sets are passed by position, leader exclusions first and graphic-symbol
        /// exclusions second, so swapping the arguments would swap their meaning in the result.
        /// </summary>
        public ISpaceDwgViewBlacklistsForViewTemplate CreateData(IDwgViewBlacklistsForViewTemplateDescription data)
        {
            // Rejects a null description before either exclusion collection is read.
            Argument.IsNull(data, nameof(data));

            return new SpaceDwgViewBlacklistsForViewTemplate(data
                    .ProductInstanceExcludeFromApplyingLeadersByViewTemplates
                    .Select(
                        e => e.ProductInstanceId)
                .ToConstantSet(), data
                    .ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates
                    .Select(
                        e => e.ProductInstanceId)
                .ToConstantSet());
        }

        #endregion

        #region IConcurrentViewCacheController

        public IViewDescriptionRouter<IDwgViewBlacklistsForViewTemplateDescription> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Argument.IsNull(router, nameof(router));

            // SelectLightweight keeps the second item of the routed tuple, the view description,
            // which is the single argument CreateData takes.
            return router
                .ForProducts<IAnyProductDescription>()
                    .ForViews<IDwgViewBlacklistsForViewTemplateDescription>()
                .SelectLightweight(static tuple => tuple.Item2);
        }

        #endregion
    }
}
