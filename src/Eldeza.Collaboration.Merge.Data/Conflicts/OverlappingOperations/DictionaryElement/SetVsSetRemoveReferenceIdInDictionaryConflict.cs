/*
 * Models a three-operation conflict: a local set against an other-side remove of a reference id in
 * a dictionary, plus a set operation that the record names OtherSetPrecedingClear. The data class
 * passes the matching three operation data objects to the set-versus-set-clear base, with the set
 * as the third argument.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed record SetVsSetRemoveReferenceIdInDictionaryConflict(
    MergeConflictId ConflictId,
    SetReferenceIdToDictionaryOperation LocalOperation,
    RemoveReferenceIdFromDictionaryOperation OtherOperation,
    SetReferenceIdToDictionaryOperation OtherSetPrecedingClear)
    : ISetVsSetClearOperationsConflict<SetReferenceIdToDictionaryOperation, RemoveReferenceIdFromDictionaryOperation>;

public sealed class SetVsSetRemoveReferenceIdInDictionaryConflictData : SetVsSetClearOperationsConflictDataBase<
    SetReferenceIdToDictionaryOperationData, RemoveReferenceIdFromDictionaryOperationData>
{
    public SetVsSetRemoveReferenceIdInDictionaryConflictData(SetReferenceIdToDictionaryOperationData localOperation,
        RemoveReferenceIdFromDictionaryOperationData otherOperation,
        SetReferenceIdToDictionaryOperationData localSetOperation) : base(localOperation, otherOperation, localSetOperation)
    {
        // All three arguments are null-checked here, starting with the third set operation, but
        // only once the base constructor has run with them.
        Guard.ThrowIf.Argument.IsNull(localSetOperation);
        Guard.ThrowIf.Argument.IsNull(otherOperation);
        Guard.ThrowIf.Argument.IsNull(localOperation);
    }
}
