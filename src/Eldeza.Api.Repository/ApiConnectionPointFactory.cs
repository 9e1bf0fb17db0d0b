using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Products;

using Products = Eldeza.ModelsRepository.Products;
using BasicData = Eldeza.ModelsRepository.BasicData;
namespace Eldeza.Api.Repository;

/// <summary>
/// Finds and creates the products that serve as connection points of segments.
/// </summary>
public sealed class ApiConnectionPointFactory
{
    /// <summary>
    /// Waits for each object's write lock up to the default timeout while listing products, then
    /// keeps only connection point products.
    /// </summary>
    public IEnumerable<Products.IProduct> FindConnectionPointProducts(RepositoryWriteAccess access)
        => access.GetProducts(ObjectAccessStrategy.Available)
                 .Where(product => product.IsConnectionPointProduct());

    /// <summary>
    /// The name must be non-empty (this version's product name is always locked, so it is not unlocked), and the
    /// graphic model and connection point families are added; adding either one throws if it fails.
    /// </summary>
    public Products.IProduct CreateConnectionPointProduct(RepositoryWriteAccess access, string name)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
        Products.IProduct product = access.NewNamedProduct(name, null);
        product.AddFamilyOrThrow<BasicData.ISpaceGraphicModel>();
        product.AddFamilyOrThrow<BasicData.ISpaceConnectionPoint>();
        return product;
    }
}
