using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Read access to the repository's data provider.
/// </summary>
public interface IDataProviderReadAccess
{
    /// <summary>
    /// Whether there is a transaction to undo.
    /// </summary>
    bool CanUndo { get; }

    /// <summary>
    /// Whether there is an undone transaction to redo.
    /// </summary>
    bool CanRedo { get; }

    /// <summary>
    /// How many transactions can be undone.
    /// </summary>
    int UndoStackCount { get; }

    CommitId GetCurrentCommitId();

    /// <summary>
    /// Whether the given commit can be merged into the current one; if not, why.
    /// </summary>
    bool CanMerge(CommitId commitId, out TransactionsMergeFailureReason failureReason);

    /// <summary>
    /// The given number of transactions applied last, in order of application.
    /// </summary>
    ReadOnlyList<Transaction> GetLastTransactions(int count);
}
