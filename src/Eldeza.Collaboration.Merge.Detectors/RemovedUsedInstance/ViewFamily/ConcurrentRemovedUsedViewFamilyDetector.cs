/*
 * Detects merge conflicts where one branch removes a view family while the other branch's
 * operations use or modify it. Detect finds each branch's removed families, prunes both sets
 * together through the shared helper, then checks each set against the opposite branch's
 * operations. No mapping through contained objects is done here; ConcurrentRemovedInstancesHelper
 * does the grouping. CreateConflicts emits one RemovedUsedViewFamilyConflict per group whose
 * builder succeeds.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using System.Linq;
using ViewFamilyId = Eldeza.ModelsRepository.DataProvider.RepositoryObjectId;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.ViewFamily
{
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentRemovedUsedViewFamilyDetector : IConcurrentMergedTransactionsConflictDetector<RemovedUsedViewFamilyConflict>
    {
        /// <summary>
        /// Called once for each conflict that is yielded, so every conflict carries its own id.
        /// </summary>
        private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
        private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;

        public ConcurrentRemovedUsedViewFamilyDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator, IConcurrentOperationDependenciesProvider operationDependenciesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
            Guard.ThrowIf.Argument.IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));
            _conflictIdGenerator = conflictIdGenerator;
            _operationDependenciesProvider = operationDependenciesProvider;
        }

        public MergeConflictsCategory Order => MergeConflictsCategory.RemovedUsedFamily;

        /// <summary>
        /// Finding and pruning run eagerly. Grouping and conflict id generation wait until the
        /// result is enumerated, and they repeat on each enumeration.
        /// </summary>
        public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            var mergedOperations = sessionConfiguration.MergedOperations;
            var repositoryReadAccess = readAccess.RepositoryAccess;
            var (removedViewFamiliesByListId, removedViewFamiliesByViewFamilyId) = ConcurrentRemovedInstancesHelper.FindRemovedViewFamilies(mergedOperations, repositoryReadAccess);
            // Pruning happens before either pass, so both CreateConflicts calls work on the
            // reduced dictionaries.
            CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(removedViewFamiliesByListId, removedViewFamiliesByViewFamilyId, mergedOperations);
            // The first dictionary is paired with the other branch's operations and the flag set
            // to true; the second is paired with the local operations and false.
            var localConflicts = CreateConflicts(removedViewFamiliesByListId, mergedOperations.OtherOperations, true, mergedOperations);
            var otherConflicts = CreateConflicts(removedViewFamiliesByViewFamilyId, mergedOperations.LocalOperations, false, mergedOperations);
            return localConflicts.Concat(otherConflicts);
        }

        private IEnumerable<IMergeConflict> CreateConflicts(
            IReadOnlyDictionary<ViewFamilyId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedFamilies,
            ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
            bool familiesRemovedInLocal,
            MergedOperations mergedOperations)
        {
            // The dependencies provider is passed along so the helper can tell which
            // opposite-branch operations touch a removed family.
            var conflictingOperationsOnRemovedFamilies = ConcurrentRemovedInstancesHelper.FindConflictingOperationsOnRemovedInstances(removedFamilies, oppositeBranchOperations, mergedOperations, _operationDependenciesProvider);
            foreach (var (familyId, listBuilder) in conflictingOperationsOnRemovedFamilies)
            {
                // Groups whose builder does not build a list are skipped, so a family can have
                // dependent operations and still yield no conflict.
                if (listBuilder.TryBuild(out var operationsList))
                {
                    // Each group key is used to index removedFamilies, so every key the helper
                    // returns has to be one of its family ids.
                    var removeOperation = removedFamilies[familyId].Operation;
                    var conflict = new RemovedUsedViewFamilyConflict(_conflictIdGenerator.Generate(), removeOperation, operationsList, familiesRemovedInLocal);
                    yield return conflict;
                }
            }
        }
    }
}
