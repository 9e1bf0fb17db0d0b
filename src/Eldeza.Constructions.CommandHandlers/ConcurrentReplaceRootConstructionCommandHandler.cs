/*
 * Replaces the root construction of a product with another product, as the TryExecute step of a
 * product handler base that supplies the product and a ReplaceRootConstruction transaction
 * description. The new root is fetched by NewRootConstructionId and passed, with the command's
 * pairs and placement, to RootConstructionReplacement, whose error message is returned on failure.
 * After a successful replacement the product is added to construction views.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentReplaceRootConstructionCommandHandler :
    ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, ReplaceRootConstructionCommand>
{
    public ConcurrentReplaceRootConstructionCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.ReplaceRootConstruction))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(IProduct product, ReplaceRootConstructionCommand command,
        RepositoryWriteAccess writeAccess, out EmptyOutput output,
        [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        // The new root is requested with ObjectAccessStrategy.FullyReadOnly, whereas the sibling
        // handlers fetch host products with Available.
        if (!writeAccess.TryGetProduct(command.NewRootConstructionId, out IProduct? newRootConstruction,
                ObjectAccessStrategy.FullyReadOnly))
        {
            errorMessages = new[] { Strings.CannotAccessConstructionToInsert };
            return false;
        }

        if (!RootConstructionReplacement.TryReplaceRootConstruction(product, newRootConstruction, command.Pairs,
                command.NewRootPlacement, out string? errorMessage))
        {
            errorMessages = new[] { errorMessage };
            return false;
        }

        // This runs only after the replacement has succeeded, so on a failed replacement the
        // handler does not touch the views.
        ConstructionViewFamilies.EnsureAddedToViews(product);
        errorMessages = null;
        return true;
    }
}
