/*
 * Holds the repository data a new-instance operation needs: the root object data of the model and
 * the data of the object itself. The constructor throws on null for either argument, so both
 * properties are non-null on every built instance.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Common.Guard;

public sealed class NewInstanceOperationData : OperationData<NewInstanceOperation> {
	public NewInstanceOperationData(NewInstanceOperation operation, IRepositoryRootObjectData modelData, IRepositoryObjectData objectData) :
		base(operation) {
		Guard.ThrowIf.Argument.IsNull(objectData);
		Guard.ThrowIf.Argument.IsNull(modelData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.ModelData  = modelData;
		this.ObjectData = objectData;
	}

	public IRepositoryRootObjectData ModelData { get; }

	public IRepositoryObjectData ObjectData { get; }
}
