/*
 * Immutable message and branch name of one commit listed for strip confirmation; neither value may
 * be null.
 */
namespace Eldeza.Collaboration.Visualization;

public sealed class StrippedCommitInfo
{
    public StrippedCommitInfo(string message, string branchName)
    {
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));

        Message = message;
        BranchName = branchName;
    }

    public string Message { get; }

    public string BranchName { get; }
}
