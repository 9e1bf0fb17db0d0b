namespace Eldeza.Collaboration.Merge.Operations;

public readonly partial struct MergedOperations
{
    /// <summary>
    /// A transaction both histories hold (the same id) carries the same operations, so the same
    /// position in it is the same operation.
    /// </summary>
    private bool IsSameOperationInDifferentBranches(OperationId localOperation, OperationId otherOperation)
    {
        var localTransaction = _mergedTransactions.Local[localOperation.Transaction.IndexWithinBranch];
        var otherTransaction = _mergedTransactions.Other[otherOperation.Transaction.IndexWithinBranch];

        return _commonTransactions.Contains(localTransaction.Id)
               && localTransaction.Id.Equals(otherTransaction.Id)
               && localOperation.Operation.Equals(otherOperation.Operation);
    }
}
