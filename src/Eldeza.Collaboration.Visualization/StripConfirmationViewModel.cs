/*
 * Data context for the strip confirmation window, holding the commits it lists; a default,
 * uninitialized list is rejected.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Visualization;

public sealed class StripConfirmationViewModel
{
    private readonly ConstantList<StrippedCommitInfo> _commits;

    public StripConfirmationViewModel(ConstantList<StrippedCommitInfo> commits)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(commits.IsValid, nameof(commits));
        _commits = commits;
    }
}
