namespace Eldeza.Collaboration.VCS;

/// <summary>
/// What a merge made: the merge commit and the merged branches' transactions.
/// </summary>
public readonly record struct TransactionsMergeResult(CommitId MergeCommitId, MergedTransactions MergedTransactions);
