/*
 * Gives VCS commands that return VcsCommandResult a shared TryHandle. It null-checks the input,
 * calls the subclass's TryHandleInternal, and converts two exception types into failed results: a
 * ServerApiException yields its ErrorDescription, and a BranchNameException yields a message
 * listing the clashing branch names. In both cases TryHandle returns true, so the caller treats
 * the command as handled and must read the result's flag and text.
 */
using System.Linq;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.VCS.Handlers.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    internal abstract class ConcurrentVcsCommandHandlerBase<TCommand> :
        IConcurrentRepositoryCommandHandler<VcsCommandResult, TCommand>
        where TCommand : IRepositoryCommand<VcsCommandResult>
    {
        public bool TryHandle(TCommand input, out VcsCommandResult output)
        {
            ThrowIf.Argument.IsNull(input);

            try
            {
                return TryHandleInternal(input, out output);
            }
            catch (ServerApiException apiException)
            {
                output = new VcsCommandResult(
                    false,
                    apiException.ErrorDescription);

                return true;
            }
            catch (BranchNameException branchNameException)
            {
                // Each name is quoted and joined with commas, so branches dev and main appear as
                // 'dev', 'main' in the message.
                var names = string.Join(", ", branchNameException.BranchesNames.Select(name => $"'{name}'"));
                output = new VcsCommandResult(
                    false,
                    Strings.BranchesWithNameAlreadyExistsOnTheRemoteServer_RenameYourBranch(names));

                return true;
            }
        }

        /// <summary>
        /// Subclasses do the VCS work here. Any exception other than the two caught above passes
        /// through TryHandle unchanged.
        /// </summary>
        protected abstract bool TryHandleInternal(TCommand input, out VcsCommandResult output);
    }
}
