/*
 * Pairs a set-instance-value operation with the instance value data it carries. The constructor
 * rejects a null value data argument, so ValueData is always non-null.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Prisarix.Common.Guard;

public sealed class SetInstanceValueOperationData : OperationData<SetInstanceValueOperation> {
	public SetInstanceValueOperationData(SetInstanceValueOperation operation, InstanceValueData valueData) : base(operation) {
		Guard.ThrowIf.Argument.IsNull(valueData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.ValueData = valueData;
	}

	public InstanceValueData ValueData { get; }
}
