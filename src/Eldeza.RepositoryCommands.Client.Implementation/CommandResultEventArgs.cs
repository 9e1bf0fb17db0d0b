/*
 * Carries a command's response together with the id of the command it answers, so subscribers can
 * match the response to its pending caller.
 */
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class CommandResultEventArgs : EventArgs
    {
        public ICommandResponse Response { get; }

        public Guid CommandId { get; }

        public CommandResultEventArgs(ICommandResponse response, Guid commandGuid)
        {
            ThrowIf.Argument.IsNull(response);

            Response = response;
            CommandId = commandGuid;
        }
    }
}
