/*
 * Couples a clear-instance-value operation with the data of the instance field it targets. A null
 * field data argument is rejected, and apart from the base's operation type, that field data is
 * the only state kept.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Prisarix.Common.Guard;

public sealed class ClearInstanceValueOperationData : OperationData<ClearInstanceValueOperation> {
	public ClearInstanceValueOperationData(ClearInstanceValueOperation operation, InstanceFieldData fieldData)
		: base(operation) {
		Guard.ThrowIf.Argument.IsNull(fieldData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.FieldData = fieldData;
	}

	public InstanceFieldData FieldData { get; }
}
