/*
 * Inserts an existing construction product as a structure child of the product that the base
 * handler supplies, and returns the id of the new instance. TryExecute first looks up the child
 * construction by the command's id. It then asks ConstructionInsertions to place it using the
 * command's placement. Only on success does it write the optional number and name overrides
 * through the construction family of the inserted instance. Each failure returns false with
 * exactly one message: either the fixed resource string for a missing construction or the message
 * supplied by the insertion call.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Inserts a construction as a structure child of the product, then optionally overrides the
/// inserted instance's number and name.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertConstructionAsStructureChildCommandHandler :
    ConcurrentRollbackOnFailureProductCommandHandler<ProductInstanceId, InsertConstructionAsStructureChildCommand>
{
    public ConcurrentInsertConstructionAsStructureChildCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.InsertConstructionAsStructureChild, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(IProduct product, InsertConstructionAsStructureChildCommand command,
        RepositoryWriteAccess writeAccess, out ProductInstanceId output,
        [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        // A construction id that cannot be resolved ends the command before anything in the
        // product is changed.
        if (!writeAccess.TryGetProduct(command.ChildConstructionId, out IProduct? childConstruction))
        {
            errorMessages = new[] { Strings.CannotAccessConstructionToInsert };
            return false;
        }

        if (!ConstructionInsertions.TryInsertAsStructureChild(product, childConstruction, command.Placement,
                out IProductInstance? instance, out string? insertionErrorMessage))
        {
            errorMessages = new[] { insertionErrorMessage };
            return false;
        }

        // Overrides are written after insertion because they go through the family of the newly
        // created instance, not through the construction product itself.
        WriteOverrides(instance, command);
        output = instance.Id;
        errorMessages = null;
        return true;
    }

    private static void WriteOverrides(IProductInstance instance, InsertConstructionAsStructureChildCommand command)
    {
        // Null, empty or whitespace-only values mean keep the construction's own value; they are
        // never written as overrides.
        bool writeNumber = !string.IsNullOrWhiteSpace(command.ConstructionNumber);
        bool writeName = !string.IsNullOrWhiteSpace(command.ConstructionName);
        if (!writeNumber && !writeName)
        {
            return;
        }

        // The family is fetched only when at least one override is written.
        var constructionFacade = ConstructionInsertionFamilies.GetConstructionFamily(instance).EditableFacade();
        // Number and name are checked separately, so a command may override one and keep the
        // other; for example, a number of "A1" with a blank name sets only the number.
        if (writeNumber)
        {
            constructionFacade.SetProperty(c => c.Number, command.ConstructionNumber);
        }

        if (writeName)
        {
            constructionFacade.SetProperty(c => c.Name, command.ConstructionName);
        }
    }
}
