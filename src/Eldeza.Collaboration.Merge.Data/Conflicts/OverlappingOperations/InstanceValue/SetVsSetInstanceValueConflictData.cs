/*
 * Data form of the set versus set instance value conflict, using the single-type base because both
 * sides carry set instance value data.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed class SetVsSetInstanceValueConflictData : OverlappingOperationsConflictData<SetInstanceValueOperationData>
{
  public SetVsSetInstanceValueConflictData(SetInstanceValueOperationData localOperation, SetInstanceValueOperationData otherOperation) : base(localOperation, otherOperation)
  {
    // These checks run in the constructor body, after the base initializer has taken both
    // arguments.
    ThrowIf.Argument.IsNull(otherOperation);
    ThrowIf.Argument.IsNull(localOperation);
  }
}
