/*
 * Repairs the construction mappings of one host product. It first removes the listed top
 * instances, then maps each listed instance with MappingWithNestedBindings, recording failed
 * mappings by instance name in a SkippedObjects. A removal id that is not a top instance of the
 * host, or a mapping instance missing from the model, throws InvalidOperationException. The result
 * is true when nothing was skipped, when at least one mapping succeeded, or when at least one
 * instance was removed.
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
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFixConstructionMappingsCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, FixConstructionMappingsCommand>
{
    public ConcurrentFixConstructionMappingsCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.FixConstructionMappings, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(FixConstructionMappingsCommand command, RepositoryWriteAccess writeAccess,
        out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        if (!writeAccess.TryGetProduct(
                command.HostProductId, out IProduct? hostProduct,
                ObjectAccessStrategy.Available))
        {
            errorMessages = new[] { Strings.CannotAccessHostProduct };
            return false;
        }

        // Removal happens before any mapping, so the mappings run against a host that no longer
        // holds those instances.
        RemoveInstances(hostProduct, command.InstanceToRemoveIds);

        SkippedObjects skippedObjects = new();
        bool changesAreMade = false;
        foreach (InstanceConstructionMapping mapping in command.Mappings)
        {
            if (!writeAccess.TryGetProductInstance(mapping.InstanceToMapId, out IProductInstance? instanceToMap))
            {
                throw new InvalidOperationException("Each instance to map is in the model");
            }

            // TryMap also receives the shared SkippedObjects, so entries can come from inside the
            // mapping and not only from the failure branch below.
            if (!MappingWithNestedBindings.TryMap(hostProduct, instanceToMap, mapping, skippedObjects,
                    out string? mappingError))
            {
                skippedObjects.Add(mappingError, instanceToMap.GetProductInstanceName());
            }
            else
            {
                changesAreMade = true;
            }
        }

        if (skippedObjects.IsEmpty)
        {
            errorMessages = null;
            return true;
        }

        errorMessages = skippedObjects.Describe();
        if (!changesAreMade)
        {
            // When there are skips and no successful mapping, removals alone decide the result: 2
            // removed instances give true, and none gives false.
            return command.InstanceToRemoveIds.Count > 0;
        }

        return true;
    }

    private static void RemoveInstances(IProduct hostProduct, ConstantSet<ProductInstanceId> instanceToRemoveIds)
    {
        foreach (ProductInstanceId instanceToRemoveId in instanceToRemoveIds)
        {
            // The instance is removed by its DataObjectId; a false result means the host has no
            // such top instance.
            if (!hostProduct.RemoveProductInstance(instanceToRemoveId.DataObjectId))
            {
                throw new InvalidOperationException(
                    "Each instance to remove is a top instance of the host product");
            }
        }
    }
}
