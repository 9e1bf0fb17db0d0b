/*
 * Asks the handler for one merge session's conflicts that are still unresolved; the answer comes
 * back typed as MergeConflictsOfSameCategory.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Asks the merge session's conflicts still to resolve.
/// </summary>
public sealed class GetUnresolvedConflictsCommand : IRepositoryCommand<MergeConflictsOfSameCategory>
{
    public GetUnresolvedConflictsCommand(MergeSessionId sessionId)
    {
        // The session id is stored with no guard, unlike the commit-based commands.
        SessionId = sessionId;
    }

    public MergeSessionId SessionId { get; }

    public string Name => Strings.GetUnresolvedConflictsCommand;
}
