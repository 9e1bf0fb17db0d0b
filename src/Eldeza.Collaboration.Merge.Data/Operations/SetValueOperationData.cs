/*
 * Bundles a set-value operation with the data of the object being changed and the object value
 * data it applies. Both are required; a null for either throws at construction.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Prisarix.Common.Guard;

public sealed class SetValueOperationData : OperationData<SetValueOperation> {
	public SetValueOperationData(SetValueOperation operation, IRepositoryObjectData objectData, ObjectValueData valueData) :
		base(operation) {
		Guard.ThrowIf.Argument.IsNull(valueData);
		Guard.ThrowIf.Argument.IsNull(objectData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.ObjectData = objectData;
		this.ValueData  = valueData;
	}

	public IRepositoryObjectData ObjectData { get; }

	public ObjectValueData ValueData { get; }
}
