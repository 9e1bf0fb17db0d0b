using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// What a repository command's handler answered: the output, when the command was executed.
/// </summary>
public interface ICommandResult<TOutput> : ICommandResult
{
    /// <summary>
    /// True when the command was executed, even if its output is default.
    /// </summary>
    bool TryGetOutput([MaybeNullWhen(false)] out TOutput output);
}
