#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Concurrent handler for <see cref="DeprecateProductWithInstancesCommand" /> command.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDeprecateProductWithInstancesCommandHandler
    : IConcurrentRepositoryCommandHandler<EmptyOutput,DeprecateProductWithInstancesCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentProductDeprecator _productDeprecator;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentDeprecateProductWithInstancesCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="productDeprecator">Product deprecator.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="repository"/> or
    ///     <paramref name="productDeprecator"/> is <see langword="null"/>.
    /// </exception>
    public ConcurrentDeprecateProductWithInstancesCommandHandler(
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
    public bool TryHandle(DeprecateProductWithInstancesCommand input,out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var handleResult = _repository.TryExecuteTransaction(
            writeAccess =>
            {
                if (!writeAccess.TryGetProduct(input.ModelId, out var product))
                {
                    /* Product was deleted, no
                       reason to proceed */
                    return;
                }

                _productDeprecator.DeprecateWithInstances(product, writeAccess);
            },
            TransactionDescription.ProductDeprecating);
        output = new EmptyOutput();
        return handleResult;
    }
}

#pragma warning restore CS1591
