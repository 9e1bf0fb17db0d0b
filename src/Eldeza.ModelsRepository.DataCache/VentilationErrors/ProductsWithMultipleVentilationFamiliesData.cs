/*
 * Maps repository object ids to products that have more than one ventilation family. The
 * dictionary must be non-null and is stored by reference, not rebuilt.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed class ProductsWithMultipleVentilationFamiliesData : IProductsWithMultipleVentilationFamiliesData
{
  public ProductsWithMultipleVentilationFamiliesData(
    IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies> incorrectProducts)
  {
    Precondition.Require(incorrectProducts);

    IncorrectProducts = incorrectProducts;
  }

  public IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies> IncorrectProducts { get; }
}
