/*
 * Creates a new product through the shared creation base and gives it the IFC mapping profile
 * family. Unlike the plain product handler, it passes ProductKind.Designed to the base, so the
 * product is created with that kind in the same transaction that adds the family.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Product;

[global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentCreateIfcMappingProfileCommandHandler : ConcurrentCreateProductCommandHandlerBase<CreateIfcMappingProfileCommand>
{
    public ConcurrentCreateIfcMappingProfileCommandHandler(IConcurrentRepository repository)
        : base(repository, TransactionDescription.AddingProduct, ProductKind.Designed)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected override void SetupProduct(RepositoryWriteAccess access, IProduct product, CreateIfcMappingProfileCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // This runs inside the base's transaction, after the product has been created and named.
        product.AddFamilyOrThrow<IIfcMappingProfileFacade>();
    }
}
