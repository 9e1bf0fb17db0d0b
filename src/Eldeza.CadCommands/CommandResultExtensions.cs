/*
 * Unwraps fallible command results for CAD commands. Every error the result carries is printed
 * through the input manager, whether or not an output was obtained, and the success flag is passed
 * back unchanged.
 */
using Eldeza.CadPlatform.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadCommands
{
    public static class CommandResultExtensions
    {
        public static bool TryGetFallibleCommandOutput<T>(
            this ICommandResult<IFallibleCommandOutput<T>> commandResult,
            InputManager inputManager,
            [MaybeNullWhen(returnValue: false)] out T output)
        {
            Guard.ThrowIf.Argument.IsNull(commandResult, nameof(commandResult));

            // The errors are read whatever res is, so messages are printed on success as well as
            // on failure.
            var res = commandResult.TryGetFallibleCommandOutput(out var errors, out output);

            foreach (var error in errors.ToReadOnly())
            {
                inputManager.Print(error);
            }

            return res;
        }

        public static void HandleCommandOutput(
            this ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult,
            InputManager inputManager)
        {
            Guard.ThrowIf.Argument.IsNull(commandResult, nameof(commandResult));

            // Used for results with no payload, so the flag and output are discarded and only the
            // printed errors remain.
            _ = TryGetFallibleCommandOutput(commandResult, inputManager, out _);
        }
    }
}
