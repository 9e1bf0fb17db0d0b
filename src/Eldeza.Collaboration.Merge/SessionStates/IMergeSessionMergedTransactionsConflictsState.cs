namespace Eldeza.Collaboration.Merge.SessionStates;

/// <summary>
/// The first stage: conflicts between the merged branches' transactions, category by category.
/// </summary>
internal interface IMergeSessionMergedTransactionsConflictsState : IMergeSessionState
{
    /// <summary>
    /// How many transactions the resolutions of this stage made.
    /// </summary>
    int GetTotalResolvingTransactionsCount();
}
