/*
 * Walks the repository's products and skips those that contain template families. For each
 * remaining product, it collects the clip reference facades of every model view and yields the
 * product, the view and its clip references together when ContainsClipWithSourceView accepts them.
 * Results are produced lazily, as the caller enumerates.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

internal static partial class ClipReferenceViewsReadExtensions
{
    internal static IEnumerable<ViewWithClipReferences> EnumerateViewsWithClipReferences(this IRepositoryReadAccess readConnection)
    {
        // Since this method is an iterator, the null check runs on the first MoveNext, not when
        // the method is called.
        Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
        foreach (var product in readConnection.GetProducts(ObjectAccessStrategy.Any))
        {
            if (product.ContainsPredefinedFamilies<ITemplateProduct>() == false)
            {
                foreach (var view in product.ModelViewsRead)
                {
                    var clipReferences = CollectClipReferences(view);
                    if (ContainsClipWithSourceView(clipReferences))
                        yield return new ViewWithClipReferences(product, view, clipReferences);
                }
            }
        }
    }

    /// <summary>
    /// Copies every predefined clip reference facade of the view, in enumeration order, into an
    /// unchangeable list that can be stored in the yielded result.
    /// </summary>
    private static ConstantList<IViewClipReference> CollectClipReferences(IReadOnlyProductView view)
    {
        var builder = ConstantList.CreateBuilder<IViewClipReference>(capacity: 0);
        foreach (var clipReference in view.GetPredefinedFacades<IViewClipReference>())
            builder.Add(clipReference);
        return builder.MoveToConstant();
    }
}
