/*
 * Pairs a product and one of its model views with the clip references collected from that view, as
 * yielded by the repository scan.
 */
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

internal record struct ViewWithClipReferences(
    IReadOnlyProduct Product,
    IReadOnlyProductView View,
    ConstantList<IViewClipReference> ClipReferences);
