/*
 * Names a merge session and a conflicts pack to return it to; the pack is a ConstantSet, so the
 * ids it holds are unordered.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Rolls the merge session back to the given conflicts pack.
/// </summary>
public sealed class RollbackToPreviousConflictsPackCommand : IRepositoryCommand<EmptyOutput>
{
    public RollbackToPreviousConflictsPackCommand(MergeSessionId sessionId, ConstantSet<MergeConflictId> conflictsPack)
    {
        // A null pack throws here; an empty set is accepted.
        ThrowIf.Argument.IsNull(conflictsPack);

        SessionId = sessionId;
        ConflictsPack = conflictsPack;
    }

    public MergeSessionId SessionId { get; }

    /// <summary>
    /// Read by the handler to find the pack to roll back to; the session id alongside it is not
    /// checked.
    /// </summary>
    public ConstantSet<MergeConflictId> ConflictsPack { get; }

    public string Name => Strings.RollbackToPreviousConflictsPackCommand;
}
