/*
 * Same shape as the set-versus-remove pair, but both sides hold set-reference-id dictionary
 * operations. The record and the data class therefore use the single-type-argument variants of the
 * overlapping-operations interface and base.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed record SetVsSetReferenceIdInDictionaryConflict(
    MergeConflictId ConflictId,
    SetReferenceIdToDictionaryOperation LocalOperation,
    SetReferenceIdToDictionaryOperation OtherOperation)
    : IOverlappingOperationsConflict<SetReferenceIdToDictionaryOperation>;

public sealed class SetVsSetReferenceIdInDictionaryConflictData : OverlappingOperationsConflictData<SetReferenceIdToDictionaryOperationData>
{
    public SetVsSetReferenceIdInDictionaryConflictData(SetReferenceIdToDictionaryOperationData localOperation,
        SetReferenceIdToDictionaryOperationData otherOperation) : base(localOperation, otherOperation)
    {
        // These checks follow the base call, which C# runs before the constructor body, so the
        // base constructor has already run with both values.
        Guard.ThrowIf.Argument.IsNull(otherOperation);
        Guard.ThrowIf.Argument.IsNull(localOperation);
    }
}
