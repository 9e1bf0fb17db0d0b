/*
 * Finds merge conflicts where one branch removes a product instance from a collection while
 * operations in the opposite branch still depend on that instance. Detect runs eagerly up to the
 * point where it gathers each branch's removals, keyed by repository object id, and prunes both
 * dictionaries against each other. It then pairs local removals with other-branch operations, and
 * other removals with local operations. CreateConflicts is an iterator, so its dependency lookups
 * and conflict id generation happen only when the returned sequence is enumerated.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Prisarix.Common.Guard.ThrowIf.Argument;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.ProductInstance
{
    /// <summary>
    /// Wykrywacz konfliktów przy usuwaniu w konkurujących transakcjach użytej instancji/produktu
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentRemovedUsedProductInstanceDetector :
      IConcurrentMergedTransactionsConflictDetector<RemovedUsedProductInstanceConflict>
    {
        /// <summary>
        /// Called once for each conflict actually yielded, so ids are consumed at enumeration time,
        /// not when Detect returns.
        /// </summary>
        private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
        private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;

        /// <summary>
        /// Inicjalizuje nowe wystąpienie klasy
        /// </summary>
        /// <param name="conflictIdGenerator">Generator identyfikatorów konfliktów</param>
        /// <param name="operationDependenciesProvider">Dostawca zależności pomiędzy operacjami</param>
        public ConcurrentRemovedUsedProductInstanceDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator,
          IConcurrentOperationDependenciesProvider operationDependenciesProvider)
        {
            // Both dependencies are required; construction fails instead of failing later during
            // detection.
            IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
            IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));

            _conflictIdGenerator = conflictIdGenerator;
            _operationDependenciesProvider = operationDependenciesProvider;
        }

        /// <inheritdoc />
        public MergeConflictsCategory Order => MergeConflictsCategory.RemovedUsedProductInstance;

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">
        /// <paramref name="readAccess"/> is <see langword="null"/>
        /// </exception>
        public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration,
          IMergeRepositoryReadAccess readAccess)
        {
            // Only readAccess is guarded here.
            IsNull(readAccess, nameof(readAccess));

            var mergedOperations = sessionConfiguration.MergedOperations;
            var repositoryAccess = readAccess.RepositoryAccess;

            (var removedInstancesInLocal, var removedInstancesInOther) =
              ConcurrentRemovedInstancesHelper.FindRemovedProductInstances(mergedOperations, repositoryAccess);

            // The call's result is not used and both dictionaries are read afterwards, so it works
            // by pruning them in place; it must run before CreateConflicts.
            CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(removedInstancesInLocal,
              removedInstancesInOther,
              mergedOperations);

            // The flag true marks instances removed in the local branch; their conflicting
            // operations come from the other branch.
            var localConflicts =
              CreateConflicts(removedInstancesInLocal, mergedOperations.OtherOperations, true, mergedOperations);
            var otherConflicts =
              CreateConflicts(removedInstancesInOther, mergedOperations.LocalOperations, false, mergedOperations);

            // Concat stays lazy; local-removal conflicts are yielded before other-removal
            // conflicts.
            return localConflicts.Concat(otherConflicts);
        }

        private IEnumerable<IMergeConflict> CreateConflicts(
          IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
            removedInstances, ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
          bool instancesRemovedInLocal, MergedOperations mergedOperations)
        {
            // Yields one builder per removed instance id, collecting the opposite-branch
            // operations that the dependencies provider links to that instance.
            var conflictingOperationsByInstance = ConcurrentRemovedInstancesHelper
              .FindConflictingOperationsOnRemovedInstances(removedInstances, oppositeBranchOperations, mergedOperations, _operationDependenciesProvider);

            foreach (var (removedInstanceId, conflictingOperationsBuilder) in conflictingOperationsByInstance)
            {
                // A builder that cannot build produces no conflict, so instances with nothing
                // conflicting are skipped silently.
                if (conflictingOperationsBuilder.TryBuild(out var conflictingOperations))
                {
                    // The removal operation is looked up by the same id so the conflict carries
                    // both sides.
                    var removeInstanceOperation = removedInstances[removedInstanceId].Operation;

                    // A fresh id is generated for every conflict, together with the side the
                    // removal came from.
                    var conflict = new RemovedUsedProductInstanceConflict(_conflictIdGenerator.Generate(),
                      removeInstanceOperation, conflictingOperations, instancesRemovedInLocal);
                    yield return conflict;
                }
            }
        }
    }
}
