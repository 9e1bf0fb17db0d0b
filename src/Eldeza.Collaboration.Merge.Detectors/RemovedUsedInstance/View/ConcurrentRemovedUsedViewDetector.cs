/*
 * Detects merge conflicts where one branch removes a view while the other branch's operations use
 * or modify that view or any family the view contains. Detect finds the removed views of each
 * branch and prunes both sets together through the shared helper. It then checks each set against
 * the opposite branch's operations. FindConflictingOperationsOnViewOrViewFamilies groups those
 * operations under the removed view they touch, using MapFamiliesToViews to resolve family ids.
 * CreateConflicts turns each group whose builder succeeds into one RemovedUsedViewConflict.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.View
{
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentRemovedUsedViewDetector : IConcurrentMergedTransactionsConflictDetector<RemovedUsedViewConflict>
    {
        /// <summary>
        /// Called once for each conflict that is yielded, so every conflict carries its own id.
        /// </summary>
        private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
        private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;

        public ConcurrentRemovedUsedViewDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator, IConcurrentOperationDependenciesProvider operationDependenciesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
            Guard.ThrowIf.Argument.IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));
            _conflictIdGenerator = conflictIdGenerator;
            _operationDependenciesProvider = operationDependenciesProvider;
        }

        public MergeConflictsCategory Order => MergeConflictsCategory.RemovedUsedView;

        /// <summary>
        /// Finding and pruning the removed views run eagerly. Grouping and conflict id generation
        /// wait until the result is enumerated, and they run again, drawing new ids, on each
        /// enumeration.
        /// </summary>
        public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            var mergedOperations = sessionConfiguration.MergedOperations;
            var repositoryReadAccess = readAccess.RepositoryAccess;
            var (removedViewsByListId, removedViewsByViewId) = ConcurrentRemovedInstancesHelper.FindRemovedViews(mergedOperations, repositoryReadAccess);
            // Pruning runs before either CreateConflicts pass, so both passes see the same reduced
            // dictionaries.
            CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(removedViewsByListId, removedViewsByViewId, mergedOperations);
            // The first dictionary is treated as local removals, with the flag set to true, and
            // checked against the other branch's operations; the next call mirrors this with the
            // branches and the flag swapped.
            var localConflicts = CreateConflicts(removedViewsByListId, mergedOperations.OtherOperations, true, mergedOperations, repositoryReadAccess);
            var otherConflicts = CreateConflicts(removedViewsByViewId, mergedOperations.LocalOperations, false, mergedOperations, repositoryReadAccess);
            return localConflicts.Concat(otherConflicts);
        }

        /// <summary>
        /// Yields at most one conflict per removed view. Each conflict carries a fresh id, that
        /// view's removal operation, the collected opposite-branch operations and the flag telling
        /// which branch removed the view.
        /// </summary>
        private IEnumerable<IMergeConflict> CreateConflicts(
            IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedViews,
            ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
            bool familiesRemovedInLocal,
            MergedOperations mergedOperations,
            IRepositoryReadAccess readAccess)
        {
            var conflictingOperationsOnViewOrViewFamilies = FindConflictingOperationsOnViewOrViewFamilies(removedViews, oppositeBranchOperations, mergedOperations, readAccess);
            foreach (var (viewId, listBuilder) in conflictingOperationsOnViewOrViewFamilies)
            {
                // A view that had dependent operations still yields no conflict when its builder
                // does not build a list.
                if (listBuilder.TryBuild(out var operationsList))
                {
                    // Every grouped key is either a removed view id or a value from the family
                    // map, and the map only holds removed view ids, so this lookup finds an entry.
                    var removeOperation = removedViews[viewId].Operation;
                    var conflict = new RemovedUsedViewConflict(_conflictIdGenerator.Generate(), removeOperation, operationsList, familiesRemovedInLocal);
                    yield return conflict;
                }
            }
        }

        /// <summary>
        /// Only views touched by at least one operation get an entry, because GetOrAdd creates a
        /// builder on first use; each new builder is given mergedOperations.
        /// </summary>
        private Dictionary<RepositoryObjectId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon> FindConflictingOperationsOnViewOrViewFamilies(
            IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedViews,
            ConstantList<OperationWithId<Operation>> oppositeBranchOperations, MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            var mappedViewFamilies = MapFamiliesToViews(removedViews, readAccess);
            var conflictingOperations = new Dictionary<RepositoryObjectId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>();
            foreach (var operation in oppositeBranchOperations)
            {
                var usedObjects = _operationDependenciesProvider.ProvideUsedObjects(operation.Operation);
                var modifiedObjects = _operationDependenciesProvider.ProvideModifiedObjects(operation.Operation);
                // Used and modified objects are treated alike, so an object listed in both
                // sequences reaches Add twice for the same operation.
                foreach (var dependency in usedObjects.Concat(modifiedObjects))
                {
                    // A direct hit on a removed view takes precedence, and the family map is
                    // consulted only when the object is not itself a removed view. For example, an
                    // operation using family F of removed view V lands in V's builder.
                    if (removedViews.ContainsKey(dependency))
                        conflictingOperations.GetOrAdd(dependency, () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations)).Add(operation);
                    else if (mappedViewFamilies.TryGetValue(dependency, out var viewId))
                        conflictingOperations.GetOrAdd(viewId, () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations)).Add(operation);
                }
            }
            return conflictingOperations;
        }

        /// <summary>
        /// Reads each removed view from the repository and maps the DataObjectId of each of its
        /// families to that view's id.
        /// </summary>
        private static Dictionary<RepositoryObjectId, RepositoryObjectId> MapFamiliesToViews(IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedViews,
            IRepositoryReadAccess readAccess)
        {
            var result = new Dictionary<RepositoryObjectId, RepositoryObjectId>();
            foreach (var (viewId, _) in removedViews)
            {
                var view = readAccess.GetProductView(new ViewId(viewId));
                // TryAdd keeps the first view seen. A family shared by removed views V1 and V2
                // therefore sends its operations to only one of them, depending on enumeration
                // order.
                foreach (var family in view.Families)
                    result.TryAdd(family.Id.DataObjectId, viewId);
            }
            return result;
        }
    }
}
