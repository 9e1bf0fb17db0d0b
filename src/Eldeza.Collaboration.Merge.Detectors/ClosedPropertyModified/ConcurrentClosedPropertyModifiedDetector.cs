/*
 * Finds properties that one merge branch leaves closed while the opposite branch still modifies
 * them, and yields a ClosedPropertyModified conflict for each. Detect computes each branch's net
 * closed properties, passes both maps to a shared helper, then checks each map against the
 * opposite branch's operations. Closed properties are grouped by family in a
 * ConcurrentContextTree, so each value-changing operation of the other branch is matched by
 * walking the subtree under its family's context id. Matching operations gather in one builder per
 * closed property, and a conflict is emitted only when that builder succeeds.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.Collaboration.Merge.Detectors.ClosedPropertyModified;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentClosedPropertyModifiedDetector : IConcurrentMergedTransactionsConflictDetector<
    ClosedPropertyModifiedConflict>
{
    /// <summary>
    /// Bundles everything the traversal callback needs so it can be passed as explicit state
    /// instead of being captured by the lambda.
    /// </summary>
    private readonly record struct ClosedPropertiesTraverseContext(
        InstanceFieldId ModifiedProperty,
        OperationWithId<Operation> ModifyingOperation,
        Dictionary<InstanceFieldId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>
            ConflictingOperationsByClosedProperty,
        MergedOperations MergedOperations);

    /// <summary>
    /// Tree node payload: the family and the set of its data fields that are closed.
    /// </summary>
    private sealed record FamilyClosedProperties(
        FamilyId FamilyId,
        HashSet<DataValueFieldId> ClosedProperties) { }

    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;

    public ConcurrentClosedPropertyModifiedDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

        _conflictIdGenerator = conflictIdGenerator;
    }

    public MergeConflictsCategory Order => MergeConflictsCategory.ClosedPropertyModified;

    public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration,
        IMergeRepositoryReadAccess readAccess)
    {
        var mergedOperations = sessionConfiguration.MergedOperations;

        var closedProperties = FindClosedProperties(mergedOperations.LocalOperations);
        var oppositeBranchClosedProperties = FindClosedProperties(mergedOperations.OtherOperations);

        // Both maps are handed, with the merged operations, to this helper before any conflicts
        // are built, because CreateConflicts reads the maps afterwards.
        CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches<InstanceFieldId,
            SetInstanceValueOpenedOperation>(closedProperties, oppositeBranchClosedProperties,
            mergedOperations);

        // True marks properties closed in the local branch that are checked against the other
        // branch's operations; the next call reverses the roles with false.
        var localConflicts = CreateConflicts(closedProperties, mergedOperations.OtherOperations, true,
            mergedOperations);
        var otherBranchConflicts = CreateConflicts(oppositeBranchClosedProperties, mergedOperations.LocalOperations,
            false, mergedOperations);

        // CreateConflicts is an iterator, so its body, including building the tree and generating
        // conflict ids, runs only when the result is enumerated, and again on every enumeration.
        return localConflicts.Concat(otherBranchConflicts);
    }

    private static Dictionary<InstanceFieldId, OperationWithId<SetInstanceValueOpenedOperation>>
        FindClosedProperties(
            Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<OperationWithId<Operation>>
                branchOperations)
    {
        // Maps each field whose final opened state in this branch is closed to the first close
        // after its last reopen.
        var closedProperties = new Dictionary<InstanceFieldId, OperationWithId<SetInstanceValueOpenedOperation>>();

        foreach (var operation in branchOperations)
            if (operation.Operation is SetInstanceValueOpenedOperation setInstanceValueOpenedOperation)
            {
                // Trace: close A, open A, close A removes the first entry on the open, then TryAdd
                // keeps the third operation; a second close without a reopen is ignored by TryAdd.
                if (setInstanceValueOpenedOperation.IsOpen)
                    closedProperties.Remove(setInstanceValueOpenedOperation.FieldId);
                else
                    closedProperties.TryAdd(setInstanceValueOpenedOperation.FieldId,
                        operation.To<SetInstanceValueOpenedOperation>());
            }

        return closedProperties;
    }

    private IEnumerable<IMergeConflict> CreateConflicts(
        IReadOnlyDictionary<InstanceFieldId, OperationWithId<SetInstanceValueOpenedOperation>> closedProperties,
        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<OperationWithId<Operation>>
            oppositeBranchOperations,
        bool propertiesClosedInLocal,
        MergedOperations mergedOperations)
    {
        // The tree is rebuilt for every call, so its contents come only from the given map.
        var conflictingOperationsByClosedProperty =
            FindConflictingOperations(CreateContextTreeOfClosedProperties(closedProperties), oppositeBranchOperations,
                mergedOperations);

        // A builder that fails TryBuild yields no conflict for that property.
        foreach (var (closedProperty, builder) in conflictingOperationsByClosedProperty)
            if (builder.TryBuild(out var conflictingOperations))
            {
                var id = new ClosedPropertyModifiedConflict(_conflictIdGenerator.Generate(), closedProperty,
                    conflictingOperations, propertiesClosedInLocal);

                yield return id;
            }
    }

    private static ConcurrentContextTree<FamilyClosedProperties> CreateContextTreeOfClosedProperties(
        IReadOnlyDictionary<InstanceFieldId, OperationWithId<SetInstanceValueOpenedOperation>> closedProperties) =>
        closedProperties
            .Aggregate(new ConcurrentContextTree<FamilyClosedProperties>(),
                (tree, closedPropertyWithSetInstanceValueOpenedOperation) =>
                {
                    // Only the field id is needed; the closing operation itself is not stored in
                    // the tree.
                    var (closedProperty, _) = closedPropertyWithSetInstanceValueOpenedOperation;
                    // Properties are keyed by their family's untyped id, so all closed fields of
                    // one family share a single node.
                    var contextId = closedProperty.FamilyId.AsUntyped();

                    // The property is passed as a state argument, so the callback reads it from
                    // its parameter instead of the outer variable.
                    tree.UpdateContextDataWithPossibleCreating(ref contextId,
                        (closedProperty, familyClosedProperties) =>
                        {
                            // A null payload means the node has no data yet, so a new set is
                            // created with this field.
                            if (familyClosedProperties is null)
                            {
                                var closedProperties = new HashSet<DataValueFieldId>
                                    { closedProperty.DataFieldId };

                                return new FamilyClosedProperties(closedProperty.FamilyId, closedProperties);
                            }

                            // Later fields of the same family are added to the existing set; a
                            // duplicate field is absorbed by the HashSet.
                            familyClosedProperties.ClosedProperties.Add(closedProperty.DataFieldId);

                            return familyClosedProperties;
                        }, closedProperty);

                    return tree;
                });

    private static Dictionary<InstanceFieldId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>
        FindConflictingOperations(ConcurrentContextTree<FamilyClosedProperties> closedPropertiesTree,
            Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<OperationWithId<Operation>>
                oppositeBranchOperations,
            MergedOperations mergedOperations)
    {
        var conflictingOperationsByClosedProperty =
            new Dictionary<InstanceFieldId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>();

        foreach (var operation in oppositeBranchOperations)
        {
            // Only value changes and opened-state changes count as modifications; any other
            // operation maps to Empty.
            var modifiedProperty = operation.Operation switch
            {
                InstanceValueOperation instanceValueOperation => instanceValueOperation.FieldId,
                SetInstanceValueOpenedOperation setInstanceValueOpenedOperation => setInstanceValueOpenedOperation
                    .FieldId,
                _ => InstanceFieldId.Empty
            };

            // Operations with no field id are skipped and never reach the tree.
            if (!modifiedProperty.Equals(InstanceFieldId.Empty))
                FindConflictingClosedProperties(modifiedProperty, operation, conflictingOperationsByClosedProperty,
                    closedPropertiesTree, mergedOperations);
        }

        return conflictingOperationsByClosedProperty;
    }

    private static void FindConflictingClosedProperties(InstanceFieldId modifiedProperty,
        OperationWithId<Operation> modifyingOperation,
        Dictionary<InstanceFieldId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>
            conflictingOperationsByClosedProperty,
        ConcurrentContextTree<FamilyClosedProperties> closedPropertiesTree, MergedOperations mergedOperations)
    {
        var context = new ClosedPropertiesTraverseContext(modifiedProperty, modifyingOperation,
            conflictingOperationsByClosedProperty, mergedOperations);
        // The walk starts at the modified property's family, so only closed properties in that
        // family's context subtree are considered.
        var contextId = modifiedProperty.FamilyId.AsUntyped();

        // The depth predicate is true once depth exceeds the modified family's ContextId length
        // plus one; for a ContextId of length 2 that is depth 4 and above.
        closedPropertiesTree.TraverseSubtreeWithData(ref contextId,
            (context, _, innerContextClosedProperties) =>
            {
                var (modifiedProperty, modifyingOperation, conflictingOperationsByClosedProperty,
                        mergedOperations) =
                    context;

                var dataFieldId = modifiedProperty.DataFieldId;

                // A node whose family never closed this data field contributes nothing.
                if (!innerContextClosedProperties.ClosedProperties.Contains(dataFieldId))
                    return;

                var familyId = innerContextClosedProperties.FamilyId;
                // The conflict is keyed by the node's family, not the modifying operation's
                // family, combined with the shared data field.
                var closedPropertyId = new InstanceFieldId(familyId, dataFieldId);

                // The first hit for a closed property creates its builder from the merged
                // operations; every later matching operation is added to that same builder.
                conflictingOperationsByClosedProperty.GetOrAdd(closedPropertyId, () => new(mergedOperations))
                    .Add(modifyingOperation);
            }, (context, depth) => depth > context.ModifiedProperty.FamilyId.ContextId.Length + 1, context);
    }
}
