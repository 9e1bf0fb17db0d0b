namespace Eldeza.Collaboration.VCS;

/// <summary>
/// Why a commit cannot be merged into the working copy.
/// </summary>
public enum TransactionsMergeFailureReason
{
    /// <summary>
    /// The working copy holds transactions that are not committed.
    /// </summary>
    DirtyWorkingCopy,

    /// <summary>
    /// The working copy has no commit to merge into.
    /// </summary>
    NoCommitsInLocal
}
