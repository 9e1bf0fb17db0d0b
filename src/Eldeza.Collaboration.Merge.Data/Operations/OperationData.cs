/*
 * Shared base for the operation data wrappers.
 */
namespace Eldeza.Collaboration.Merge.Data.Operations;

using Eldeza.Collaboration.Core.Operations;
using Prisarix.Common.Guard;

public abstract class OperationData<TOperation> : IOperationData<TOperation>
	where TOperation : Operation {
	protected OperationData(TOperation operation) {
		Guard.ThrowIf.Argument.IsNull(operation);

		// Only the operation's non-generic type is kept, not the operation itself, so each
		// subclass copies whatever operation fields it needs.
		this.OperationNonGenericType = operation.GetNonGenericType();
	}

	public Type OperationNonGenericType { get; }
}
