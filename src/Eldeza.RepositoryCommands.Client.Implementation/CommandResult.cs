/*
 * Records whether a command produced output: the parameterless constructor marks it not executed,
 * and the other stores the output. TryGetOutput returns that flag, so an executed command with a
 * null output still returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class CommandResult<TOutput> : ICommandResult<TOutput>
    {
        private readonly TOutput? _output;
        private readonly bool _commandExecuted;

        public CommandResult()
        {
            _commandExecuted = false;
            _output = default;
        }

        public CommandResult(TOutput output)
        {
            _commandExecuted = true;
            _output = output;
        }

        public bool TryGetOutput([MaybeNullWhen(false)] out TOutput output)
        {
            output = _output;

            return _commandExecuted;
        }
    }
}
