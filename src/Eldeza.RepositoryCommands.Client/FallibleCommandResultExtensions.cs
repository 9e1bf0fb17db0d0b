using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// Hands on the errors a fallible repository command answered with.
/// </summary>
public static class FallibleCommandResultExtensions
{
    /// <summary>
    /// Passes each error of the command's output to <paramref name="handleError"/>, in order; a command that was not
    /// executed has no output and no errors.
    /// </summary>
    public static void HandleCommandOutput(
        this ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult, Action<string> handleError)
    {
        Guard.ThrowIf.Argument.IsNull(commandResult, nameof(commandResult));
        Guard.ThrowIf.Argument.IsNull(handleError, nameof(handleError));

        if (!commandResult.TryGetOutput(out var output))
        {
            return;
        }

        output.TryGetData(out _, out var errors);
        foreach (var error in errors)
        {
            handleError(error);
        }
    }
}
