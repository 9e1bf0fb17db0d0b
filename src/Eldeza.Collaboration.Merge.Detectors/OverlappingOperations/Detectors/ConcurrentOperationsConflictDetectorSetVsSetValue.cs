/*
 * Decides whether a local and another concurrent SetValueOperation conflict. They conflict only
 * when IsOverlaps reports an overlap and SameAs reports them as different. In that case a
 * SetVsSetValueConflict is built with a freshly generated id; otherwise false is returned with a
 * null conflict. The protected TryDetect receives both operations already typed as
 * SetValueOperation.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

/// <summary>
/// Detects conflicts for the operations that are changes value.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class
    ConcurrentOperationsConflictDetectorSetVsSetValue :
        ConcurrentOverlappingOperationsConflictDetector<SetValueOperation>
{
    /// <summary>
    /// Supplies the id given to each conflict this detector creates.
    /// </summary>
    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentOperationsConflictDetectorSetVsSetValue"/> class.
    /// </summary>
    /// <param name="conflictIdGenerator">The conflict identifier generator.</param>
    public ConcurrentOperationsConflictDetectorSetVsSetValue(IConcurrentMergeConflictIdGenerator conflictIdGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

        _conflictIdGenerator = conflictIdGenerator;
    }

    /// <inheritdoc />
    protected override bool TryDetect(
        OperationWithId<SetValueOperation> localOperation,
        OperationWithId<SetValueOperation> otherOperation,
        OperationsMergeResult operationsMergeResult,
        [MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetValueOperation, SetValueOperation>? conflict)
    {
        // Short-circuit &&: a pair that does not overlap returns false without calling SameAs, and
        // an overlapping pair that SameAs reports as equal also returns false.
        if (localOperation.Operation.IsOverlaps(otherOperation.Operation) &&
            localOperation.Operation.SameAs(otherOperation.Operation) == false)
        {
            // An id is generated only when a conflict is reported, so pairs that are not conflicts
            // use no ids; the local operation is passed first and the other second.
            conflict = new SetVsSetValueConflict(
                _conflictIdGenerator.Generate(),
                localOperation.Operation,
                otherOperation.Operation);
            return true;
        }

        // Every false return leaves conflict null, as the MaybeNullWhen(false) annotation states.
        conflict = null;
        return false;
    }
}
