/*
 * Names one conflict of one merge session and the resolution to apply to it; the handler reads all
 * three properties and answers EmptyOutput.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Resolves a conflict of the merge session with the given resolution.
/// </summary>
public sealed class ResolveMergeConflictCommand : IRepositoryCommand<EmptyOutput>
{
    public ResolveMergeConflictCommand(MergeSessionId sessionId, MergeConflictId conflictId, IMergeConflictResolutionData resolutionData)
    {
        // Only the resolution data is checked for null; the session and conflict ids are stored as
        // given, so a mismatched pair reaches the handler unchecked.
        ThrowIf.Argument.IsNull(resolutionData);

        SessionId = sessionId;
        ConflictId = conflictId;
        ResolutionData = resolutionData;
    }

    public MergeSessionId SessionId { get; }

    public MergeConflictId ConflictId { get; }

    public IMergeConflictResolutionData ResolutionData { get; }

    /// <summary>
    /// Looked up in the resources on each read; a missing resource string throws
    /// NullReferenceException.
    /// </summary>
    public string Name => Strings.ResolveMergeConflictCommand;
}
