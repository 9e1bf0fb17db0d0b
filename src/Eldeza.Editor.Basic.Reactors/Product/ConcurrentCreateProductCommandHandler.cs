/*
 * Creates an ordinary product. The shared creation base opens the transaction and creates the
 * named product with no product kind, and SetupProduct adds the space graphic model family before
 * the new id is returned.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Product;

[global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class ConcurrentCreateProductCommandHandler : ConcurrentCreateProductCommandHandlerBase<CreateProductCommand>
{
    public ConcurrentCreateProductCommandHandler(IConcurrentRepository repository) : base(repository, TransactionDescription.AddingProduct, null)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected override void SetupProduct(RepositoryWriteAccess access, IProduct product, CreateProductCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // If this throws, the lambda stops before the base records the new product's id.
        product.AddFamilyOrThrow<ISpaceGraphicModel>();
    }
}
