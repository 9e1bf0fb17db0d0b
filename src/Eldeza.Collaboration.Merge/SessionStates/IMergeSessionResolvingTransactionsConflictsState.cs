namespace Eldeza.Collaboration.Merge.SessionStates;

/// <summary>
/// The last stage: conflicts the resolving transactions of the earlier stage brought in.
/// </summary>
internal interface IMergeSessionResolvingTransactionsConflictsState : IMergeSessionState;
