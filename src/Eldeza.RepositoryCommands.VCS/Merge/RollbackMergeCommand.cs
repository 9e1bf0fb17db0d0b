/*
 * Names the merge session to undo entirely; the handler answers EmptyOutput, so callers see only
 * whether it was executed.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Rolls the merge session back entirely.
/// </summary>
public sealed class RollbackMergeCommand : IRepositoryCommand<EmptyOutput>
{
    public RollbackMergeCommand(MergeSessionId sessionId)
    {
        // Stored without a guard.
        SessionId = sessionId;
    }

    public MergeSessionId SessionId { get; }

    public string Name => Strings.RollbackMergeCommand;
}
