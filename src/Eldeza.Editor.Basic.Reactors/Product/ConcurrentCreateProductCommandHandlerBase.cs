/*
 * Provides the shared flow for product creation commands. TryHandle runs one repository
 * transaction that creates a product with the command's name and the kind fixed at construction.
 * It then lets the derived class add families or other content through SetupProduct, and captures
 * the new product's id. Derived classes pick the transaction description and kind, and supply only
 * SetupProduct.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Product;

public abstract class ConcurrentCreateProductCommandHandlerBase<TCommand> : IConcurrentRepositoryCommandHandler<ProductId, TCommand> where TCommand : CreateProductCommandBase
{
    private readonly IConcurrentRepository _repository;

    private readonly TransactionDescription _transactionDescription;

    /// <summary>
    /// Null leaves the kind unspecified at creation; of the handlers in this document, only the IFC
    /// mapping profile one passes a kind.
    /// </summary>
    private readonly ProductKind? _productKind;

    protected ConcurrentCreateProductCommandHandlerBase(IConcurrentRepository repository, TransactionDescription transactionDescription, ProductKind? productKind = null)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _transactionDescription = transactionDescription;
        _productKind = productKind;
    }

    public bool TryHandle(TCommand input, out ProductId output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        output = default(ProductId);
        // This is nullable so that a lambda which never reached the id assignment can be told
        // apart from a completed one.
        ProductId? newProductId = null;
        bool succeededTransaction = _repository.TryExecuteTransaction(delegate (RepositoryWriteAccess access)
        {
            IProduct product = access.NewNamedProduct(input.ProductName, _productKind);
            SetupProduct(access, product, input);
            newProductId = product.Id;
        }, _transactionDescription);
        // Both conditions must hold. A reported success without a captured id, or a captured id
        // from a failed transaction, returns false with the output left at default.
        if (succeededTransaction && newProductId.HasValue)
        {
            output = newProductId.Value;
            return true;
        }
        return false;
    }

    protected abstract void SetupProduct(RepositoryWriteAccess access, IProduct product, TCommand input);
}
