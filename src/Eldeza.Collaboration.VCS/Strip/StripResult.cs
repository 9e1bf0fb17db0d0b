namespace Eldeza.Collaboration.VCS.Strip;

/// <summary>
/// Outcome of stripping the working copy back to a commit.
/// </summary>
public enum StripResult
{
    /// <summary>
    /// The commits after the given one were stripped.
    /// </summary>
    Success,

    /// <summary>
    /// The working copy already stands at the given commit.
    /// </summary>
    NoNeedForStrip,

    /// <summary>
    /// A transaction was applied meanwhile; nothing was stripped.
    /// </summary>
    TransactionApplied,

    /// <summary>
    /// A commit to strip is already on the server.
    /// </summary>
    HasNonlocalCommit,

    /// <summary>
    /// The working copy holds changes that are not committed.
    /// </summary>
    HasUncommitedChanges
}
