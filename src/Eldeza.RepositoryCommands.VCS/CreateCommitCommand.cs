/*
 * Carries a commit message to the handler that commits the local changes; it answers EmptyOutput,
 * so callers learn only whether it ran.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Commits the local changes under the given message.
/// </summary>
public sealed class CreateCommitCommand : IRepositoryCommand<EmptyOutput>
{
    public CreateCommitCommand(string commitMessage)
    {
        ThrowIf.Argument.IsNull(commitMessage);

        CommitMessage = commitMessage;
    }

    public string CommitMessage { get; }

    /// <summary>
    /// Read from the resources on every access; a missing resource string throws
    /// NullReferenceException instead of returning null.
    /// </summary>
    public string Name => Strings.CreateCommitCommand;
}
