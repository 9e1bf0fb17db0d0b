/*
 * Data form of the remove-versus-set reference id conflict, handing both operation data objects to
 * the generic overlapping-operations base with the remove type as the local side.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Common.Guard;

#nullable enable
namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed class RemoveVsSetReferenceIdInDictionaryConflictData : OverlappingOperationsConflictData<RemoveReferenceIdFromDictionaryOperationData, SetReferenceIdToDictionaryOperationData>
{
  public RemoveVsSetReferenceIdInDictionaryConflictData(RemoveReferenceIdFromDictionaryOperationData localOperation, SetReferenceIdToDictionaryOperationData otherOperation) : base(localOperation, otherOperation)
  {
    // These checks run in the constructor body, after the base initializer has already received
    // both arguments.
    ThrowIf.Argument.IsNull(otherOperation);
    ThrowIf.Argument.IsNull(localOperation);
  }
}
