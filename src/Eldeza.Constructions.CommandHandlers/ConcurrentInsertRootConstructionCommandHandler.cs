/*
 * Inserts an existing construction product as the root construction of the product that the base
 * handler supplies, makes sure the product's views include it, and returns the new instance's id.
 * The construction is resolved first. If it cannot be read, or if ConstructionInsertions rejects
 * the insertion, the method returns false with one message and the view step is not reached.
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
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Inserts a construction as the product's root construction and returns the new instance id.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertRootConstructionCommandHandler :
    ConcurrentRollbackOnFailureProductCommandHandler<ProductInstanceId, InsertRootConstructionCommand>
{
    public ConcurrentInsertRootConstructionCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.InsertRootConstruction, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(IProduct product, InsertRootConstructionCommand command,
        RepositoryWriteAccess writeAccess, out ProductInstanceId output,
        [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        // Fails with a fixed resource message when the construction id cannot be resolved, before
        // the product is touched.
        if (!writeAccess.TryGetProduct(command.ConstructionToInsertId, out IProduct? constructionToInsert))
        {
            errorMessages = new[] { Strings.CannotAccessConstructionToInsert };
            return false;
        }

        // The insertion call supplies its own error text, which is passed through unchanged as the
        // single message.
        if (!ConstructionInsertions.TryInsertAsRootConstruction(product, constructionToInsert, command.Placement,
                out IProductInstance? instance, out string? insertionErrorMessage))
        {
            errorMessages = new[] { insertionErrorMessage };
            return false;
        }

        // Called after a successful insertion so the product's views include the construction.
        ConstructionViewFamilies.EnsureAddedToViews(product);
        // The returned id is that of the inserted instance, not the construction product id from
        // the command.
        output = instance.Id;
        errorMessages = null;
        return true;
    }
}
