using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Removes the given commit and the ones after it.
/// </summary>
public sealed class StripCommand : IRepositoryCommand<IFallibleCommandOutput<EmptyOutput>>
{
    public StripCommand(CommitId commitId)
    {
        ThrowIf.Argument.IsNull(commitId);

        CommitId = commitId;
    }

    public CommitId CommitId { get; }

    public string Name => Strings.StripCommand;
}
