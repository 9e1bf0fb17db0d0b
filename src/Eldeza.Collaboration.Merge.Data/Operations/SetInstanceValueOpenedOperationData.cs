/*
 * Couples a set-opened operation on an instance value with the target field's data. Field data
 * must be non-null.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using System;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Prisarix.Common.Guard;

public sealed class SetInstanceValueOpenedOperationData : OperationData<SetInstanceValueOpenedOperation> {
	public SetInstanceValueOpenedOperationData(SetInstanceValueOpenedOperation operation, InstanceFieldData fieldData)
		: base(operation) {
		Guard.ThrowIf.Argument.IsNull(fieldData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.FieldData = fieldData;
		// The operation's IsOpen flag is copied here, so the flag is read from this wrapper rather
		// than from the operation.
		this.IsOpened = operation.IsOpen;

		}

	public InstanceFieldData FieldData { get; }

	public Boolean IsOpened { get; }
}
