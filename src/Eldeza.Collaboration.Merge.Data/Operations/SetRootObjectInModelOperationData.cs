/*
 * Pairs a set-root-object operation with the root object data it refers to. The constructor throws
 * on a null root object data argument, so the property is non-null whenever it is read.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Common.Guard;

public sealed class SetRootObjectInModelOperationData : OperationData<SetRootObjectInModelOperation> {
	public SetRootObjectInModelOperationData(SetRootObjectInModelOperation operation, IRepositoryRootObjectData rootObjectData)
		: base(operation) {
		Guard.ThrowIf.Argument.IsNull(rootObjectData);
		Guard.ThrowIf.Argument.IsNull(operation);

		this.RootObjectData = rootObjectData;
	}

	public IRepositoryRootObjectData RootObjectData { get; }
}
