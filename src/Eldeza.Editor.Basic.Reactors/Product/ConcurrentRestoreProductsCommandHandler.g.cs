#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;using System;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Objects;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Editor.Basic.Reactors.Resources;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Handles the <see cref="RestoreProductsCommand" />.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRestoreProductsCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RestoreProductsCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentDeprecatableRestorer _deprecatableRestorer;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentRestoreProductsCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="deprecatableRestorer">The deprecatable restorer.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws <see cref="ArgumentNullException"/> exception if <paramref name="deprecatableRestorer"/> or
    ///     <paramref name="repository"/> was null.
    /// </exception>
    public ConcurrentRestoreProductsCommandHandler(
        IConcurrentRepository repository,
        IConcurrentDeprecatableRestorer deprecatableRestorer)
    {
        Guard.ThrowIf.Argument.IsNull(deprecatableRestorer);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _deprecatableRestorer = deprecatableRestorer;
    }

    /// <inheritdoc />
    public bool TryHandle(RestoreProductsCommand input,
        out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var restorationOfNonDeprecatedWasPerformed = false;
        var transaction = _repository.TryExecuteTransaction(
            writeAccess =>
            {
                foreach (var productId in input.ProductIds)
                {
                    if (!writeAccess.TryGetProduct(productId, out var product, ObjectAccessStrategy.Any))
                    {
                        restorationOfNonDeprecatedWasPerformed = true;
                    }
                    else
                    {
                        _deprecatableRestorer.Restore(writeAccess.GetCloningRepositoryAccess(), product,
                            DeprecatableRestoringStrategy.OnlyCurrent);
                    }
                }
            },
            TransactionDescription.ProductsRestoring);
        if (restorationOfNonDeprecatedWasPerformed)
        {
            output = FallibleCommandOutput.Success(new EmptyOutput(),
                new[] { Strings.OneOrMoreComponentsNotFound });
        }
        else
        {
            output = FallibleCommandOutput.Success(new EmptyOutput());
        }


        return transaction;
    }
}

#pragma warning restore CS1591
