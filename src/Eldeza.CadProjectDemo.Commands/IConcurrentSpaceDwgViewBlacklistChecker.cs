/*
 * Two separate exclusion checks for a product instance on a view: one for applying leaders by view
 * templates, and one for applying graphic symbols.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentSpaceDwgViewBlacklistChecker
{
    bool IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(
        ViewId viewId,
        ProductInstanceId productInstanceId);

    bool IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(
        ViewId viewId,
        ProductInstanceId productInstanceId);
}
