/*
 * Removes a product instance from its owning product only when both are found, with the product
 * looked up by the model id of the instance's data object and required to be non-deprecated; a
 * missing instance or a missing or deprecated product returns false before removal is attempted.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    public static class RepositoryAccessExtensions
    {
        public static bool TryRemoveAvailableProductInstance(this IRepositoryAccess repositoryAccess, ProductInstanceId productInstanceId)
        {
            ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

            if (!repositoryAccess.TryGetProductInstance(productInstanceId, out var productInstance))
            {
                return false;
            }

            if (!repositoryAccess.TryGetProduct(productInstanceId.DataObjectId.ModelId, out var product, ObjectAccessStrategy.Available))
            {
                return false;
            }

            return product.RemoveProductInstance(productInstance);
        }
    }
}
