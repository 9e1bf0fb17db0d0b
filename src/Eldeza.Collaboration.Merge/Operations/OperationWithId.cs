/*
 * Pairs an operation, which must not be null, with its merge id, and the type parameter lets
 * callers carry a narrower operation type.
 */
using Eldeza.Collaboration.Core.Operations;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Operations;

public readonly struct OperationWithId<TOperation> where TOperation : Operation
{
    internal OperationWithId(TOperation operation, OperationId id)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Operation = operation;
        Id = id;
    }

    public TOperation Operation { get; }
    public OperationId Id { get; }
}
