/*
 * Data form of the set versus set-then-clear instance value conflict; the base takes the local
 * set, the other clear and the other set in that order, so the two set arguments must not be
 * swapped.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed class SetVsSetClearInstanceValueConflictData : SetVsSetClearOperationsConflictDataBase<SetInstanceValueOperationData, ClearInstanceValueOperationData>
{
  public SetVsSetClearInstanceValueConflictData(SetInstanceValueOperationData localOperation, ClearInstanceValueOperationData otherOperation, SetInstanceValueOperationData otherSetOperation) : base(localOperation, otherOperation, otherSetOperation)
  {
    // Runs after the base initializer.
    ThrowIf.Argument.IsNull(otherSetOperation);
    ThrowIf.Argument.IsNull(otherOperation);
    ThrowIf.Argument.IsNull(localOperation);
  }
}
