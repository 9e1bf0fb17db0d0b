/*
 * Holds the outcome of handling one command: either a result or the exception that replaced it,
 * depending on which constructor ran. TryGetResult returns true only when a result is held, and in
 * that case the exception output is null.
 */
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class CommandResponse : ICommandResponse
    {
        private readonly ICommandResult? _result;
        private readonly Exception? _exception;

        public CommandResponse(ICommandResult result)
        {
            ThrowIf.Argument.IsNull(result);

            _result = result;
        }

        public CommandResponse(Exception exception)
        {
            ThrowIf.Argument.IsNull(exception);

            _exception = exception;
        }

        public bool TryGetResult([MaybeNullWhen(false)] out ICommandResult result, [MaybeNullWhen(true)] out Exception failException)
        {
            result = _result;
            failException = _exception;

            return result is not null;
        }
    }
}
