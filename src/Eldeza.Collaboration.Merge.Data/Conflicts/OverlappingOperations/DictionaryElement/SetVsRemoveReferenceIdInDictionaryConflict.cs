/*
 * Pairs a local set-reference-id dictionary operation with an other-side remove operation. The
 * record carries a merge conflict id with both operations, and the data class hands both operation
 * data objects to the generic overlapping-operations base.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed record SetVsRemoveReferenceIdInDictionaryConflict(
    MergeConflictId ConflictId,
    SetReferenceIdToDictionaryOperation LocalOperation,
    RemoveReferenceIdFromDictionaryOperation OtherOperation)
    : IOverlappingOperationsConflict<SetReferenceIdToDictionaryOperation, RemoveReferenceIdFromDictionaryOperation>;

public sealed class SetVsRemoveReferenceIdInDictionaryConflictData : OverlappingOperationsConflictData<
    SetReferenceIdToDictionaryOperationData, RemoveReferenceIdFromDictionaryOperationData>
{
    public SetVsRemoveReferenceIdInDictionaryConflictData(SetReferenceIdToDictionaryOperationData localOperation,
        RemoveReferenceIdFromDictionaryOperationData otherOperation) : base(localOperation, otherOperation)
    {
        // Both null checks run only after the base constructor has already been given the
        // arguments, since C# evaluates the base call before this body.
        Guard.ThrowIf.Argument.IsNull(otherOperation);
        Guard.ThrowIf.Argument.IsNull(localOperation);
    }
}
