/*
 * Pairs a command with its generated id as it travels through the queue, so the id can be copied
 * onto the response.
 */
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class SendCommandEventArgs : EventArgs
    {
        public Guid CommandId { get; }
        public IRepositoryCommand Command { get; }

        public SendCommandEventArgs(IRepositoryCommand command, Guid commandGuid)
        {
            ThrowIf.Argument.IsNull(command);

            Command = command;
            CommandId = commandGuid;
        }
    }
}
