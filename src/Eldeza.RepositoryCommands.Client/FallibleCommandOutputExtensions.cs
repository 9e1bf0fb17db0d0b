using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// Reads the output of a fallible repository command.
/// </summary>
public static class FallibleCommandOutputExtensions
{
    /// <summary>
    /// True with the output when the command was executed and succeeded; the errors it answered with either way (none
    /// when it was not executed).
    /// </summary>
    public static bool TryGetFallibleCommandOutput<T>(
        this ICommandResult<IFallibleCommandOutput<T>> commandResult,
        out IReadOnlyList<string> errors,
        [MaybeNullWhen(false)] out T output)
    {
        Guard.ThrowIf.Argument.IsNull(commandResult, nameof(commandResult));

        if (!commandResult.TryGetOutput(out var fallibleOutput))
        {
            errors = Array.Empty<string>();
            output = default;
            return false;
        }

        return fallibleOutput.TryGetData(out output, out errors);
    }
}
