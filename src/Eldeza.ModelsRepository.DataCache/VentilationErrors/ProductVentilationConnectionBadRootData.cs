/*
 * Wraps the immutable list of bad-root entries for one product and requires the list to be valid.
 * It implements the interface whose cache entries ProjectVentilationErrorsData holds.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed class ProductVentilationConnectionBadRootData : IProductVentilationConnectionBadRootData
{
  public ProductVentilationConnectionBadRootData(
    ConstantList<ProductInstanceVentilationConnectionBadRootData> productBadRoots)
  {
    Precondition.Require(productBadRoots.IsValid);

    ProductBadRoots = productBadRoots;
  }

  public ConstantList<ProductInstanceVentilationConnectionBadRootData> ProductBadRoots { get; }
}
