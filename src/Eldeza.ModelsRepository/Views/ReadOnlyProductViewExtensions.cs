/*
 * Reads the name and catalog of a product view from its IViewPath facade. Without that facade, the
 * name falls back to the view's DataObjectId text and the catalog to an empty string.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Views;

public static class ReadOnlyProductViewExtensions
{
  public static string GetViewName(this IReadOnlyProductView view)
  {
    Guard.ThrowIf.Argument.IsNull(view, nameof(view));
    return view.TryGetPredefinedFacade<IViewPath>(out var viewPath) ? viewPath.ViewName : view.Id.DataObjectId.ToString();
  }

  public static string GetViewCatalog(this IReadOnlyProductView view)
  {
    Guard.ThrowIf.Argument.IsNull(view, nameof(view));
    return view.TryGetPredefinedFacade<IViewPath>(out var viewPath) ? viewPath.Catalog : string.Empty;
  }
}
