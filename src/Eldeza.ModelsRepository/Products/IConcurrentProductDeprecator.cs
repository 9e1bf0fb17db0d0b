/*
 * Looks up the ids of blocking products with read access, and deprecates a product together with
 * its instances using full repository access.
 */
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.Products;

public interface IConcurrentProductDeprecator
{
    ConstantSet<DataProvider.ProductId> GetBlockingProducts(IReadOnlyProduct product, IRepositoryReadAccess repositoryAccess);

    void DeprecateWithInstances(IProduct product, IRepositoryAccess repositoryAccess);
}
