using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// Reads the output of a fallible repository command and hands on its errors.
/// </summary>
public static class CommandOutputExtensions
{
    /// <summary>
    /// True with the output when the command was executed and succeeded; each error the command answered with is
    /// passed to <paramref name="handleError"/>, in order, either way.
    /// </summary>
    public static bool TryGetAndHandleCommandOutput<T>(
        this ICommandResult<IFallibleCommandOutput<T>> commandResult,
        Action<string> handleError,
        [MaybeNullWhen(false)] out T output)
    {
        Guard.ThrowIf.Argument.IsNull(commandResult, nameof(commandResult));
        Guard.ThrowIf.Argument.IsNull(handleError, nameof(handleError));

        var result = commandResult.TryGetFallibleCommandOutput(out var errors, out output);
        foreach (var error in errors)
        {
            handleError(error);
        }

        return result;
    }
}
