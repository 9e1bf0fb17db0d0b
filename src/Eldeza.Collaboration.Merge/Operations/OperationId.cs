/*
 * Locates an operation in a merge by its branch and its positions, not by transaction id.
 */
using Eldeza.Collaboration.Merge.Data.MergeMetadata;

namespace Eldeza.Collaboration.Merge.Operations;

public readonly struct OperationId
{
    internal OperationId(TransactionIndex transaction, OperationIndex operation, MergedBranch branch)
    {
        Transaction = transaction;
        Operation = operation;
        Branch = branch;
    }

    internal TransactionIndex Transaction { get; }
    internal OperationIndex Operation { get; }
    internal MergedBranch Branch { get; }
}
