/*
 * Holds two sets of product instance ids to exclude when view templates are applied: one set for
 * leaders and one for graphic symbols. Each set is validated through its IsValid flag with a
 * struct-initialization guard rather than a null check, and both are then exposed unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public sealed class SpaceDwgViewBlacklistsForViewTemplate : ISpaceDwgViewBlacklistsForViewTemplate
    {
        public SpaceDwgViewBlacklistsForViewTemplate(
            ConstantSet<ProductInstanceId> productInstanceExcludesFromApplyingLeadersByViewTemplates,
            ConstantSet<ProductInstanceId> productInstanceExcludesFromApplyingGraphicSymbolByViewTemplates)
        {
            // The graphic-symbol set is checked before the leader set, which is the reverse of the
            // parameter order. When both sets are invalid, the graphic-symbol check is the first
            // to fail.
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceExcludesFromApplyingGraphicSymbolByViewTemplates.IsValid);
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceExcludesFromApplyingLeadersByViewTemplates.IsValid);

            ProductInstanceExcludesFromApplyingLeadersByViewTemplates = productInstanceExcludesFromApplyingLeadersByViewTemplates;
            ProductInstanceExcludesFromApplyingGraphicSymbolByViewTemplates = productInstanceExcludesFromApplyingGraphicSymbolByViewTemplates;
        }

        public ConstantSet<ProductInstanceId> ProductInstanceExcludesFromApplyingLeadersByViewTemplates { get; }
        
        public ConstantSet<ProductInstanceId> ProductInstanceExcludesFromApplyingGraphicSymbolByViewTemplates { get; }
    }
}
