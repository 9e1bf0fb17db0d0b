/*
 * Flattens the transactions of the local and other branches of a merge into two ordered operation
 * lists. Each operation is tagged with an id holding its branch, its transaction's position in
 * that branch and its own position in that transaction. The constructor also collects the
 * transaction ids found in both branches. Identity checks compare these positions directly within
 * one branch and hand cross-branch pairs to a helper.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.MergeMetadata;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.StructLinq;

namespace Eldeza.Collaboration.Merge.Operations;

public readonly partial struct MergedOperations
{
    internal MergedOperations(MergedTransactions mergedTransactions)
    {
        _mergedTransactions = mergedTransactions;
        // Keeps only ids present in both branches, e.g. local {A, B} and other {B, C} give {B}.
        _commonTransactions = GetCommon(mergedTransactions.Local, mergedTransactions.Other);

        // Each branch is indexed against its own transaction list, so ids from different branches
        // can share the same positions.
        LocalOperations = IndexOperations(_mergedTransactions.Local, MergedBranch.Local);
        OtherOperations = IndexOperations(_mergedTransactions.Other, MergedBranch.Other);
    }

    private readonly MergedTransactions _mergedTransactions;
    private readonly ConstantSet<TransactionId> _commonTransactions;

    public bool IsSameOperation(OperationId operation1, OperationId operation2)
    {
        // Within one branch identity is purely positional: equal transaction index and equal
        // operation index.
        if (operation1.Branch == operation2.Branch)
            return operation1.Transaction.Equals(operation2.Transaction) &&
                   operation1.Operation.Equals(operation2.Operation);

        // The pair is reordered so the local-branch id is always passed first; any branch value
        // other than Local or Other throws.
        bool isSameOperation = operation1.Branch switch
        {
            MergedBranch.Local => IsSameOperationInDifferentBranches(operation1, operation2),
            MergedBranch.Other => IsSameOperationInDifferentBranches(operation2, operation1),
            _ => throw new ArgumentOutOfRangeException(
                nameof(operation1.Branch),
                operation1.Branch,
                $"Unexpected {operation1.Branch.GetType().Name} value: {operation1.Branch}")
        };

        return isSameOperation;
    }

    public ConstantList<OperationWithId<Core.Operations.Operation>> LocalOperations { get; }
    public ConstantList<OperationWithId<Core.Operations.Operation>> OtherOperations { get; }

    private static ConstantSet<TransactionId> GetCommon(
        ReadOnlyList<Transaction> localTransactions,
        ReadOnlyList<Transaction> otherTransactions)
    {
        // Local ids go into a set so each other-branch id is kept only if it also appears locally.
        var localTransactionsIds =
            localTransactions.ToConstantSet(t => t.Id);

        return otherTransactions
            .Select(t => t.Id)
            .Where(id => localTransactionsIds.Contains(id))
            .ToConstantSet();
    }

    private static ConstantList<OperationWithId<Core.Operations.Operation>> IndexOperations(
        ReadOnlyList<Transaction> transactions,
        MergedBranch branch)
    {
        // Counting first sizes the builder exactly, e.g. transactions with 2 and 3 operations give
        // 5.
        int size = 0;
        foreach (var transaction in transactions) size += transaction.Operations.Count;

        var builder = ConstantList.CreateBuilder<OperationWithId<Core.Operations.Operation>>(size);
        for (int i = 0; i < transactions.Count; i++)
        {
            Transaction transaction = transactions[i];
            for (int j = 0; j < transaction.Operations.Count; j++)
            {
                var operation = transaction.Operations[j];
                // The third operation of the second transaction gets TransactionIndex(1) and
                // OperationIndex(2).
                var id = new OperationId(new TransactionIndex(i), new OperationIndex(j), branch);
                builder.Add(new OperationWithId<Core.Operations.Operation>(operation, id));
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Reverses IndexOperations by reading back the positions; the id must come from the list
    /// passed in, or the indexes may fail or point to another operation.
    /// </summary>
    private static OperationWithId<Core.Operations.Operation> GetOperation(
        ConstantList<Transaction> branchTransactions, OperationId operationId) =>
        new(
            branchTransactions[operationId.Transaction.IndexWithinBranch]
                .Operations[operationId.Operation.IndexWithinTransaction],
            operationId);
}
