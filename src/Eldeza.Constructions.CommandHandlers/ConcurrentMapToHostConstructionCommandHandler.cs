/*
 * Maps a single product instance onto a host construction inside a write transaction. The host
 * product is taken from the model of the mapping's host construction id, and the instance to map
 * is looked up next. Both are handed to MappingWithNestedBindings together with a SkippedObjects
 * collector. The outcome takes one of three forms: false with the mapping error when the mapping
 * itself fails, true with no messages when nothing was skipped, and true with the described
 * skipped objects otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Maps one instance to a host construction. Unlike the batch fix handler, a mapping error here
/// fails the command.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMapToHostConstructionCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, MapToHostConstructionCommand>
{
    public ConcurrentMapToHostConstructionCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.MapToHostConstruction, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(MapToHostConstructionCommand command, RepositoryWriteAccess writeAccess,
        out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        InstanceConstructionMapping mapping = command.Mapping;
        // The host product is the model that owns the host construction's top object, opened with
        // the Available access strategy.
        if (!writeAccess.TryGetProduct(
                mapping.HostConstructionId.TopObjectId.ModelId, out IProduct? hostProduct,
                ObjectAccessStrategy.Available))
        {
            errorMessages = new[] { Strings.CannotAccessHostProduct };
            return false;
        }

        // A missing instance throws; the command must only name instances that are in the model.
        if (!writeAccess.TryGetProductInstance(mapping.InstanceToMapId, out IProductInstance? instanceToMap))
        {
            throw new InvalidOperationException("The instance to map is in the model");
        }

        // A new collector is created for each call, and TryMap may fill it even when it succeeds.
        SkippedObjects skippedObjects = new();
        if (!MappingWithNestedBindings.TryMap(hostProduct, instanceToMap, mapping, skippedObjects,
                out string? mappingError))
        {
            // Only the mapping error is returned here; anything TryMap put into the skipped
            // collector before failing is not reported.
            errorMessages = new[] { mappingError };
            return false;
        }

        // Skipped nested objects are reported, but they do not make the command fail.
        errorMessages = skippedObjects.IsEmpty ? null : skippedObjects.Describe();
        return true;
    }
}
