/*
 * Names a commit to make current; the handler gets CommitId and answers EmptyOutput, so the result
 * only tells whether it was executed.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Makes the given commit the current one.
/// </summary>
public sealed class CheckoutCommand : IRepositoryCommand<EmptyOutput>
{
    public CheckoutCommand(CommitId commitId)
    {
        // A null id throws here, so handlers can read CommitId without checking it.
        ThrowIf.Argument.IsNull(commitId);

        CommitId = commitId;
    }

    public CommitId CommitId { get; }

    public string Name => Strings.CheckoutCommand;
}
