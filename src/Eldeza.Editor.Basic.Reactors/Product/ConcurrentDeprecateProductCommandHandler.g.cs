#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Handles the <see cref="DeprecateProductCommand" />.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentDeprecateProductCommandHandler : IConcurrentRepositoryCommandHandler<ProductDeprecateResult, DeprecateProductCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentProductDeprecator _productDeprecator;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentDeprecateProductCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="productDeprecator">Product deprecator.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="repository"/> or
    ///     <paramref name="productDeprecator"/> is <see langword="null"/>.
    /// </exception>
    public ConcurrentDeprecateProductCommandHandler(
        IConcurrentRepository repository,
        IConcurrentProductDeprecator productDeprecator)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(productDeprecator);

        _repository = repository;
        _productDeprecator = productDeprecator;
    }

    /// <summary>
    ///     Tries to handle the specified command.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>
    ///      Returns <see langword="true"/> if specified command was handled,
    ///     otherwise <see langword="false"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="input"/> is <see langword="null"/>.
    /// </exception>
    public bool TryHandle(DeprecateProductCommand input, out ProductDeprecateResult output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var outputResult = ProductDeprecateResult.Success();
        var handleResult = _repository.TryExecuteTransaction(
            writeAccess =>
            {
                if (!writeAccess.TryGetProduct(input.ModelId, out var product))
                {
                    /* Product was deleted, no
                       reason to proceed */
                    return;
                }

                var blockingProducts = _productDeprecator.GetBlockingProducts(product.AsReadOnly(), writeAccess.ReadAccess);
                if (blockingProducts.Count != 0)
                {
                    outputResult = ProductDeprecateResult.InstancesInOtherProductsExist(blockingProducts);
                    return;
                }

                product.AddFamilyOrThrow<ModelsRepository.BasicData.IDeprecatedObject>();
            },
            TransactionDescription.ProductDeprecating);
        output = outputResult;
        return handleResult;
    }
}

#pragma warning restore CS1591
