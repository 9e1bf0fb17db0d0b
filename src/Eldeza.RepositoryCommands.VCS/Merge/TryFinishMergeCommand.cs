using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Finishes the merge session when no conflict is left unresolved.
/// </summary>
public sealed class TryFinishMergeCommand : IRepositoryCommand<bool>
{
    public TryFinishMergeCommand(MergeSessionId sessionId)
    {
        SessionId = sessionId;
    }

    public MergeSessionId SessionId { get; }

    public string Name => Strings.TryFinishMergeCommand;
}
