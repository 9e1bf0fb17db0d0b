/*
 * Holds an immutable set of product ids. Construction rejects a set whose IsValid is false.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Tables;

public sealed class ProductsWithTableTemplateData
{
  public ProductsWithTableTemplateData(
    ConstantSet<ProductId> productIds)
  {
    Precondition.Require(productIds.IsValid);

    ProductIds = productIds;
  }

  public ConstantSet<ProductId> ProductIds { get; }
}
