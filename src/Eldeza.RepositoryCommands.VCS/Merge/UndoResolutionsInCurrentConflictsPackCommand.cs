using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Undoes the given number of the last resolutions in the current conflicts pack.
/// </summary>
public sealed class UndoResolutionsInCurrentConflictsPackCommand : IRepositoryCommand<EmptyOutput>
{
    public UndoResolutionsInCurrentConflictsPackCommand(MergeSessionId sessionId, int count)
    {
        SessionId = sessionId;
        Count = count;
    }

    public MergeSessionId SessionId { get; }

    public int Count { get; }

    public string Name => Strings.UndoResolutionsInCurrentConflictsPackCommand;
}
