/*
 * Reports conflicts where a product family removed in one branch is still used by operations of
 * the other branch. Detect gets two maps of family-removing operations from the helper, keyed by
 * object id, and strips from them what the helper treats as duplicated or common to both branches.
 * Each map is then matched against one branch's operations to collect the operations that depend
 * on each removed family. Each family whose list still builds yields one conflict with a fresh id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.ProductFamily;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentRemovedUsedProductFamilyDetector : IConcurrentMergedTransactionsConflictDetector<RemovedUsedProductFamilyConflict>
{
    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
    private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;

    public ConcurrentRemovedUsedProductFamilyDetector(
        IConcurrentMergeConflictIdGenerator conflictIdGenerator,
        IConcurrentOperationDependenciesProvider operationDependenciesProvider
    )
    {
        Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
        Guard.ThrowIf.Argument.IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));

        _conflictIdGenerator = conflictIdGenerator;
        _operationDependenciesProvider = operationDependenciesProvider;
    }

    /// <summary>
    /// Places these conflicts in the removed-used-family category.
    /// </summary>
    public MergeConflictsCategory Order => MergeConflictsCategory.RemovedUsedFamily;

    public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        MergedOperations operations = sessionConfiguration.MergedOperations;
        IRepositoryReadAccess repositoryAccess = readAccess.RepositoryAccess;
        (Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedFamiliesInOtherOps, Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedFamiliesInLocalOps) =
            ConcurrentRemovedInstancesHelper.FindRemovedProductFamilies(operations, repositoryAccess);
        // This call mutates both dictionaries, and it runs eagerly so it takes effect before the
        // lazy CreateConflicts sequences read them.
        CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(removedFamiliesInOtherOps, removedFamiliesInLocalOps, operations);

        // The first map from the helper is matched against OtherOperations and flagged
        // familiesRemovedInLocal true, and the second against LocalOperations and flagged false.
        // Both sequences are lazy, so the helper search and id generation run during enumeration,
        // in Concat order.
        IEnumerable<IMergeConflict> conflictsCausedByRemovedFamiliesInLocalOps = CreateConflicts(removedFamiliesInOtherOps, operations.OtherOperations, familiesRemovedInLocal: true, operations);
        IEnumerable<IMergeConflict> conflictsCausedByRemovedFamiliesInOtherOps = CreateConflicts(removedFamiliesInLocalOps, operations.LocalOperations, familiesRemovedInLocal: false, operations);

        return conflictsCausedByRemovedFamiliesInLocalOps.Concat(conflictsCausedByRemovedFamiliesInOtherOps);
    }

    /// <summary>
    /// Collects the conflicting operations for each removed family with the dependencies provider,
    /// then turns every non-empty group into a conflict. As an iterator, it generates new ids on
    /// every enumeration.
    /// </summary>
    private IEnumerable<IMergeConflict> CreateConflicts(
        IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedFamilies,
        ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
        bool familiesRemovedInLocal,
        MergedOperations mergedOperations
    )
    {
        Dictionary<RepositoryObjectId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon> conflictingOperationsPerRemovedInstance =
            ConcurrentRemovedInstancesHelper.FindConflictingOperationsOnRemovedInstances(removedFamilies, oppositeBranchOperations, mergedOperations, _operationDependenciesProvider);

        foreach ((RepositoryObjectId familyId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon operations) in conflictingOperationsPerRemovedInstance)
        {
            // When TryBuild returns false, nothing remains for that family, so it produces no
            // conflict.
            if (operations.TryBuild(out ConstantList<Operation> conflictingOperations))
            {
                // The conflict carries the removing operation itself, looked up by the same family
                // id.
                RemoveReferenceIdFromCollectionOperation removeProductFamilyOperation = removedFamilies[familyId].Operation;
                RemovedUsedProductFamilyConflict conflict = new(_conflictIdGenerator.Generate(), removeProductFamilyOperation, conflictingOperations, familiesRemovedInLocal);
                yield return conflict;
            }
        }
    }
}
