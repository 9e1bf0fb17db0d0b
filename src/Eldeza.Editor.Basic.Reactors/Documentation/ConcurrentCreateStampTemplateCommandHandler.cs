/*
 * Handles the create-stamp-template command through the shared create-product handler base,
 * passing the adding-product transaction description. The base supplies the new product and calls
 * SetupProduct. SetupProduct only adds the stamp template family to that product and reads nothing
 * from the command.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Product;

#nullable enable

namespace Eldeza.Editor.Basic.Reactors.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateStampTemplateCommandHandler
    : ConcurrentCreateProductCommandHandlerBase<CreateStampTemplateCommand>
{
    public ConcurrentCreateStampTemplateCommandHandler(IConcurrentRepository repository)
        : base(repository, TransactionDescription.AddingProduct, null)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    }

    protected override void SetupProduct(
        RepositoryWriteAccess access,
        IProduct product,
        CreateStampTemplateCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        product.AddFamilyOrThrow<IStampTemplate>();
    }
}
