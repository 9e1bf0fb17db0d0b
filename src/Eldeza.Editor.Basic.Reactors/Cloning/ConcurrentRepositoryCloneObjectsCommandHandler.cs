/*
 * Clones a command's source objects into a destination product inside a repository transaction.
 * Sources whose transform is not an orthonormal positive basis are dropped first and reported as a
 * failure, while the remaining sources are still cloned. Inside a loop, each attempt opens a fresh
 * transactional connection and checks that the destination product is reachable, not deprecated
 * and, if a view id is given, has that view. It then runs the clone service in a transaction and
 * starts over whenever the repository reports it is busy.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Cloning;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.StructLinq.Enumerators;

namespace Eldeza.Editor.Basic.Reactors.Cloning
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRepositoryCloneObjectsCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, CloneObjectsCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepository _repository;
        private readonly ISpaceObjectCloneService _objectCloneService;

        public ConcurrentRepositoryCloneObjectsCommandHandler(ISpaceObjectCloneService objectCloneService, IConcurrentRepository repository)
        {
            Guard.ThrowIf.Argument.IsNull(objectCloneService);
            Guard.ThrowIf.Argument.IsNull(repository);

            _objectCloneService = objectCloneService;
            _repository = repository;
        }

        public bool TryHandle(CloneObjectsCommand input, out IFallibleCommandOutput<EmptyOutput> output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // Output starts as success and is only ever replaced by a failure, so any earlier
            // failure survives to the final return unless a later one replaces it.
            output = FallibleCommandOutput.Success();

            var cloneInformations = input.CloningInfo.Sources;
            // Example: with three sources where one transform includes scaling or mirroring, two
            // stay valid, the output becomes Fail, those two are still cloned, and the method
            // returns false.
            var validCloneInformations = cloneInformations.Where(cloneInformation => cloneInformation.TransformBy.IsOrthonormalPositiveBasis())
                .ToConstantList();

            if (validCloneInformations.Count < cloneInformations.Count)
            {
                output = FallibleCommandOutput.Fail(Reactors.Resources.Strings.CommandWasNotExecutedForAllObjects(input.Name, Reactors.Resources.Strings.InvalidTransformation));
            }

            // If every source was invalid, nothing is cloned and the method returns true with the
            // Fail output set above.
            if (validCloneInformations.IsEmpty)
            {
                return true;
            }

            var valuesDestinationProduct = input.CloningInfo.DestinationProduct;
            var destinationViewId = input.CloningInfo.DestinationViewId;

            // Loops only while Apply reports RepositoryIsBusy; every other outcome returns from
            // inside the using block.
            while (true)
            {
                // The connection is disposed at the end of each attempt, including before
                // continue, so a retry begins with a new connection and repeats the product checks
                // against current state.
                using (var rc = _repository.TransactionalConnection())
                {
                    if (!rc.TryGetProduct(valuesDestinationProduct, out var valuesDestination, ObjectAccessStrategy.Any))
                    {
                        output = FallibleCommandOutput.Fail(RepositoryCommands.Base.Resources.Strings.CannotAccessProduct);
                        // These early exits return true while carrying a Fail output, unlike the
                        // transaction path, which returns false for a failure.
                        return true;
                    }

                    if (valuesDestination.Deprecated)
                    {
                        output = FallibleCommandOutput.Fail(Reactors.Resources.Strings.CannotCopyToDeletedComponent(valuesDestination.GetProductName()));
                        return true;
                    }

                    if (destinationViewId is not null && !valuesDestination.TryGetModelView(destinationViewId.Value, out _))
                    {
                        output = FallibleCommandOutput.Fail(Reactors.Resources.Strings.CannotAccessProductView);
                        return true;
                    }

                    // Only the valid sources are handed to the clone service; the rest of the
                    // cloning info is taken from the input.
                    var validCloningInfo = input.CloningInfo.SubstituteSourcesWith(validCloneInformations);
                    var status = rc.Transaction.Do(access => _objectCloneService.CloneObjects(access, validCloningInfo)).Apply(new TransactionInfo(TransactionDescription.ObjectCloning, TransactionMode.Default));

                    if (status == RepositoryTransactionApplyStatus.RepositoryIsBusy)
                    {
                        continue;
                    }

                    if (status != RepositoryTransactionApplyStatus.Success)
                    {
                        output = FallibleCommandOutput.Fail(Reactors.Resources.Strings.FailedToCopyObjects);
                    }

                    // Returns true only when the output is still a success without errors, which
                    // is false after a partial filter failure even if the transaction succeeded.
                    return output.IsSuccessWithoutErrors();
                }
            }
        }
    }
}
