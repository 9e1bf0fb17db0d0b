/*
 * Data form of the set-then-remove versus set dictionary conflict, passing the local remove, the
 * other set and the local set to the shared base in that order, so swapping the two set arguments
 * would change which side each describes.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Common.Guard;

#nullable enable
namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed class SetRemoveVsSetReferenceIdInDictionaryConflictData : SetClearVsSetOperationsConflictDataBase<RemoveReferenceIdFromDictionaryOperationData, SetReferenceIdToDictionaryOperationData>
{
  public SetRemoveVsSetReferenceIdInDictionaryConflictData(RemoveReferenceIdFromDictionaryOperationData localOperation, SetReferenceIdToDictionaryOperationData otherOperation, SetReferenceIdToDictionaryOperationData localSetOperation) : base(localOperation, otherOperation, localSetOperation)
  {
    // Each argument is checked in reverse of the parameter order, after the base initializer has
    // already run with them.
    ThrowIf.Argument.IsNull(localSetOperation);
    ThrowIf.Argument.IsNull(otherOperation);
    ThrowIf.Argument.IsNull(localOperation);
  }
}
