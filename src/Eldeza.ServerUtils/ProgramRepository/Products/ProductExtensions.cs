/*
 * Converts a product's model views into constant ProgramViewData entries. It keeps only the views
 * that carry both a DWG view-parameters facade and a view-path facade, and drops the rest. The
 * providers use it to describe each product's views.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.RouteTrace;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

internal static class ProductExtensions
{
    // Получить описание видов компонента
    internal static ConstantList<IProgramViewData> GetProgramViewDatas(this IReadOnlyProduct product)
    {
        // For three views where one lacks IViewPath, the result holds two entries, each made from
        // the view Id, path.ViewName and dwg.ShowProjection. A rejected view maps to null, which
        // SelectNotNull then removes.
        Guard.ThrowIf.Argument.IsNull(product);
        // Фильтрация только нужных
        return ConstantList
            .CreateBuilder<IProgramViewData>(product.ModelViewsRead.SelectNotNull(view =>
                view.TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var dwg) &&
                view.TryGetPredefinedFacade<IViewPath>(out var path)
                    ? new ProgramViewData(view.Id, path.ViewName, dwg.ShowProjection)
                    : null))
            .MoveToConstant();
    }
}
