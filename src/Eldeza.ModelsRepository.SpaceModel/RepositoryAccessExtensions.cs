using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.SpaceModel;

/// <summary>
/// Methods extensions <see cref="IRepositoryAccess"/>
/// </summary>
public static class RepositoryAccessExtensions
{
    /// <summary>
    /// Create new product with <see cref="IProductName"/> with name parameter and, if parameter productKind is set, <see cref="IProductCategorization"/> with product kind.
    /// </summary>
    /// <param name="repositoryAccess">Repository access</param>
    /// <param name="name">Product name</param>
    /// <param name="productKind">Product kind</param>
    /// <returns>Product instance</returns>
    public static IProduct NewNamedProduct(this IRepositoryAccess repositoryAccess, string name, ProductKind? productKind)
    {
        ThrowIf.Argument.IsNull(name, nameof(name));
        ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

        var product = repositoryAccess.NewProduct();

        // A new product is expected to have no name family yet; failure is treated as an invalid
        // state, not a recoverable case.
        if (!product.TryAddPredefinedFamily<IProductName>(out var productName))
        {
            throw new InvalidOperationException($"Family {nameof(IProductName)} already added to product");
        }

        productName.EditableFacade().SetProperty(x => x.Name, name);

        // Without a product kind the product carries only the name family.
        if (!productKind.HasValue)
        {
            return product;
        }

        // The categorization family is added only when a kind is given; a duplicate add throws
        // like the name case.
        if (!product.TryAddPredefinedFamily<IProductCategorization>(out var productCategorization))
        {
            throw new InvalidOperationException($"Family {nameof(IProductCategorization)} already added to product");
        }

        productCategorization.EditableFacade().SetProperty(x => x.ProductKind, productKind.Value);

        return product;
    }
}
