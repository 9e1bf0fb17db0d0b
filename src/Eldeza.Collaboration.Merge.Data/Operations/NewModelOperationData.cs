/*
 * Wraps a new-model operation together with the model's root object data. A null data argument is
 * rejected at construction, so the property is never null.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Common.Guard;

public sealed class NewModelOperationData : OperationData<NewModelOperation> {
	public NewModelOperationData(NewModelOperation operation, IRepositoryRootObjectData modelData) : base(operation) {
		Guard.ThrowIf.Argument.IsNull(modelData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.ModelData = modelData;
	}

	public IRepositoryRootObjectData ModelData { get; }
}
