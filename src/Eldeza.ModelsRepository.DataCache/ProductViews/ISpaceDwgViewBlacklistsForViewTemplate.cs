using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Черный список пользовательских обозначений контуров изделия при применения шаблонов к представлению
/// </summary>
public interface ISpaceDwgViewBlacklistsForViewTemplate
{
    /// <summary>
    ///     Черные списки пользовательских обозначений контуров, не распространяющихся при применении выносок
    /// </summary>
    ConstantSet<ProductInstanceId> ProductInstanceExcludesFromApplyingLeadersByViewTemplates { get; }

    /// <summary>
    ///     Черные списки пользовательских обозначений контуров, не распространяющихся при применении условных обозначений
    /// </summary>
    ConstantSet<ProductInstanceId> ProductInstanceExcludesFromApplyingGraphicSymbolByViewTemplates { get; }
}
