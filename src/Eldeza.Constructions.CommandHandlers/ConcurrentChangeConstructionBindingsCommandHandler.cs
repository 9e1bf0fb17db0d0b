/*
 * Applies a batch of binding changes to the instances of one host product. A change that carries a
 * construction id binds its objects to that construction, and a change without one unbinds its
 * objects. Hosts that are themselves constructions are refused before anything is changed.
 * Unbinding runs first and binding second; each phase collects one list, passes it to
 * ConstructionBindings in a single call and adds its skipped entries to the same SkippedObjects. A
 * missing object id throws instead of being reported as skipped.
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

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentChangeConstructionBindingsCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, ChangeConstructionBindingsCommand>
{
    public ConcurrentChangeConstructionBindingsCommandHandler(IConcurrentRepository concurrentRepository) :
        base(concurrentRepository, new TransactionInfo(TransactionDescription.ChangeConstructionBindings, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    }

    protected override bool TryExecute(ChangeConstructionBindingsCommand command, RepositoryWriteAccess writeAccess,
        out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        output = default;
        if (!writeAccess.TryGetProduct(command.HostProductId, out IProduct? hostProduct,
                ObjectAccessStrategy.Available))
        {
            errorMessages = new[] { Strings.CannotAccessHostProduct };
            return false;
        }

        if (ConstructionProducts.IsConstruction(hostProduct.AsReadOnly()))
        {
            errorMessages = new[] { Strings.BindingAndMappingNotApplicableToConstruction };
            return false;
        }

        SkippedObjects skippedObjects = new();
        // Both phases always run, so a failure in unbinding does not stop binding. Each phase
        // returns whether at least one of its objects went through.
        bool unbindSuccess = UnbindObjects(writeAccess, hostProduct, command, skippedObjects);
        bool bindSuccess = BindObjects(writeAccess, hostProduct, command, skippedObjects);
        if (skippedObjects.IsEmpty)
        {
            errorMessages = null;
            return true;
        }

        errorMessages = skippedObjects.Describe();
        // Example: 2 unbinds that both fail give false, and 3 binds with 1 failure give true, so
        // the command succeeds with messages. A phase with no objects yields 0 < 0, which is
        // false, so a command whose only phase fails entirely returns false.
        return unbindSuccess || bindSuccess;
    }

    private static bool UnbindObjects(RepositoryWriteAccess writeAccess, IProduct hostProduct,
        ChangeConstructionBindingsCommand command, SkippedObjects skippedObjects)
    {
        List<IProductInstance> instancesToUnbind = new();
        foreach (ConstructionBindingChange change in command.Changes)
        {
            // A change without a construction id is an unbind request. Its id is discarded here,
            // and BindObjects skips the same change.
            if (!change.TryGetConstructionId(out _))
            {
                foreach (ProductInstanceId objectId in change.ObjectIds)
                {
                    instancesToUnbind.Add(GetInstanceToChangeBinding(writeAccess, objectId));
                }
            }
        }

        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<SkippedBinding> failedUnbindings =
            ConstructionBindings.UnbindObjectsFromConstructions(hostProduct, instancesToUnbind);
        foreach (SkippedBinding skippedBinding in failedUnbindings)
        {
            skippedObjects.Add(skippedBinding.Reason, skippedBinding.Instance.GetProductInstanceName());
        }

        // True when fewer unbindings failed than were requested; an empty request gives false.
        return failedUnbindings.Count < instancesToUnbind.Count;
    }

    private static bool BindObjects(RepositoryWriteAccess writeAccess, IProduct hostProduct,
        ChangeConstructionBindingsCommand command, SkippedObjects skippedObjects)
    {
        List<ObjectToBind> objectsToBind = new();
        foreach (ConstructionBindingChange change in command.Changes)
        {
            // The construction id of the change becomes the binding target for every object the
            // change lists.
            if (!change.TryGetConstructionId(out ProductInstanceId constructionId))
            {
                continue;
            }

            AddObjectsToBind(writeAccess, change, constructionId, objectsToBind);
        }

        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<SkippedBinding> failedBindings =
            ConstructionBindings.BindObjectsToConstructions(hostProduct, objectsToBind);
        foreach (SkippedBinding skippedBinding in failedBindings)
        {
            skippedObjects.Add(skippedBinding.Reason, skippedBinding.Instance.GetProductInstanceName());
        }

        return failedBindings.Count < objectsToBind.Count;
    }

    private static void AddObjectsToBind(RepositoryWriteAccess writeAccess, ConstructionBindingChange change,
        ProductInstanceId constructionId, List<ObjectToBind> objectsToBind)
    {
        foreach (ProductInstanceId objectId in change.ObjectIds)
        {
            IProductInstance objectToBeBound = GetInstanceToChangeBinding(writeAccess, objectId);
            // An object already bound to the target construction is left out silently and is not
            // counted in the phase result.
            if (ConstructionTreeObjects.IsBoundTo(objectToBeBound.AsReadOnly(), constructionId))
            {
                continue;
            }

            objectsToBind.Add(new ObjectToBind(objectToBeBound, constructionId));
        }
    }

    private static IProductInstance GetInstanceToChangeBinding(RepositoryWriteAccess writeAccess,
        ProductInstanceId objectId)
    {
        // An id that does not resolve to an instance throws InvalidOperationException out of
        // TryExecute. It is not added to SkippedObjects, as the bind-only handler does with
        // missing ids.
        if (!writeAccess.TryGetProductInstance(objectId, out IProductInstance? objectToBeBound))
        {
            throw new InvalidOperationException("Each object of the command is in the model");
        }

        return objectToBeBound;
    }
}
