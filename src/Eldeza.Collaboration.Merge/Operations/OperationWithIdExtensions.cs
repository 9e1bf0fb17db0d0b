/*
 * Converts wrappers between the base operation type and a narrower type while keeping the id, and
 * narrowing is a cast, so a wrong type throws.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Operations;

public static class OperationWithIdExtensions
{
    public static OperationWithId<TOperation> To<TOperation>(this OperationWithId<Operation> operation)
        where TOperation : Operation =>
        new((TOperation)operation.Operation, operation.Id);

    public static OperationWithId<Operation> ToBase<TOperation>(this OperationWithId<TOperation> operation)
        where TOperation : Operation =>
        new(operation.Operation, operation.Id);
}
