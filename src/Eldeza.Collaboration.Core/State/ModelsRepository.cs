/*
 * Applies an Operation to the shared repository state through an OperationResultBuilder, which
 * collects the reverts of the operation's changes. If Apply throws, the builder's Fallback runs
 * before the exception is rethrown. One revert list is shared by every call and is emptied after
 * each call, whether it succeeds or fails.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Core.State
{
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class ModelsRepository : IModelsRepository
    {
        private readonly IRepositoryStateInternal _repositoryState;
        private readonly IOperationRevertRegistry _revertRegistry;
        /// <summary>
        /// The same list is passed to every builder and cleared in the finally block, so it holds
        /// entries only while one ApplyOperation call is running.
        /// </summary>
        private readonly List<StateChangeRevert> _reusableReverts = new();

        public ModelsRepository(IRepositoryStateInternal repositoryState, IOperationRevertRegistry revertRegistry)
        {
            Guard.ThrowIf.Argument.IsNull(revertRegistry);
            Guard.ThrowIf.Argument.IsNull(repositoryState);

            _repositoryState = repositoryState;
            _revertRegistry = revertRegistry;
        }

        public OperationResult ApplyOperation(Operation operation)
        {
            Guard.ThrowIf.Argument.IsNull(operation);

            var resultBuilder = new OperationResultBuilder(_revertRegistry, _reusableReverts);
            try
            {
                return operation.Apply(_repositoryState, resultBuilder);
            }
            catch
            {
                // Fallback runs before the rethrow; the bare throw keeps the original exception
                // and its stack trace.
                resultBuilder.Fallback();
                throw;
            }
            finally
            {
                // This runs after both the return and the rethrow, so the next call starts with an
                // empty list.
                _reusableReverts.Clear();
            }
        }

        public IRepositoryState RepositoryState => _repositoryState;
    }
}
