/*
 * Binds a list of product instances to one construction, as the TryExecute step of a
 * rollback-on-failure handler base that receives a BindObjectsToConstruction transaction
 * description. The host product is looked up by the model id of the construction's top object.
 * SelectInstancesToBind filters the requested ids, and ConstructionBindings performs the binding.
 * Ids that are not found and bindings that ConstructionBindings skips go into one shared
 * SkippedObjects, whose description becomes the error messages. The handler reports success when
 * nothing was skipped, or when at least one selected instance was bound.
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
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBindObjectsToConstructionCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, BindObjectsToConstructionCommand>
{
    public ConcurrentBindObjectsToConstructionCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.BindObjectsToConstruction, TransactionMode.Default))
    {
        // The null check runs only after the base constructor has already been given
        // concurrentRepository.
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(BindObjectsToConstructionCommand command, RepositoryWriteAccess writeAccess,
        out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        if (!writeAccess.TryGetProduct(
                command.ConstructionId.TopObjectId.ModelId, out IProduct? hostProduct,
                ObjectAccessStrategy.Available))
        {
            errorMessages = new[] { Strings.CannotAccessHostProduct };
            return false;
        }

        // Selection and binding share this object, so missing ids and skipped bindings end up in a
        // single report.
        SkippedObjects skippedObjects = new();
        List<IProductInstance> instancesToBind = SelectInstancesToBind(command, writeAccess, skippedObjects);
        if (!ConstructionBindings.TryBindObjectsToConstruction(hostProduct, instancesToBind, command.ConstructionId,
                out Prisarix.Collections.WriteProtected.Constant.List.ConstantList<SkippedBinding> skippedBindings,
                out string? bindingErrorMessage))
        {
            errorMessages = new[] { bindingErrorMessage };
            return false;
        }

        foreach (SkippedBinding skippedBinding in skippedBindings)
        {
            skippedObjects.Add(skippedBinding.Reason, skippedBinding.Instance.GetProductInstanceName());
        }

        if (skippedObjects.IsEmpty)
        {
            errorMessages = null;
            return true;
        }

        // Partial success still counts: with 3 selected instances and 1 skipped binding, 1 < 3
        // gives true while the skip is still reported. If every id was missing, both counts are 0
        // and the result is false.
        bool success = skippedBindings.Count < instancesToBind.Count;
        errorMessages = skippedObjects.Describe();
        return success;
    }

    private static List<IProductInstance> SelectInstancesToBind(BindObjectsToConstructionCommand command,
        RepositoryWriteAccess writeAccess, SkippedObjects skippedObjects)
    {
        List<IProductInstance> instancesToBind = new(command.ObjectToBindIds.Count);
        foreach (ProductInstanceId objectToBindId in command.ObjectToBindIds)
        {
            if (!writeAccess.TryGetProductInstance(objectToBindId, out IProductInstance? objectToBind))
            {
                skippedObjects.AddNotFound();
                continue;
            }

            // Instances already bound to this construction are dropped silently: they are neither
            // bound again nor reported as skipped.
            if (ConstructionTreeObjects.IsBoundTo(objectToBind.AsReadOnly(), command.ConstructionId))
            {
                continue;
            }

            instancesToBind.Add(objectToBind);
        }

        return instancesToBind;
    }
}
