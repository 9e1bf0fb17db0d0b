using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.MergeMetadata;
using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Operations;

public readonly partial struct MergedOperations
{
    /// <summary>
    /// Whether the operation belongs to a transaction both branches hold.
    /// </summary>
    public bool IsCommon(OperationId operationId) =>
        _commonTransactions.Contains(GetBranchTransactions(operationId.Branch)[operationId.Transaction.IndexWithinBranch].Id);

    /// <summary>
    /// The operation of the given id, with the id.
    /// </summary>
    public OperationWithId<Core.Operations.Operation> GetOperation(OperationId operationId) =>
        GetOperation(GetBranchTransactions(operationId.Branch), operationId);

    private ConstantList<Transaction> GetBranchTransactions(MergedBranch branch) =>
        branch == MergedBranch.Local ? _mergedTransactions.Local : _mergedTransactions.Other;
}
