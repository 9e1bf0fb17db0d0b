/*
 * Strips the commit named by CommitId inside a VCS write transaction labelled Strip, and reports
 * refusals as a fallible output rather than an exception. The lambda passed to the transaction
 * maps each StripResult onto the captured outputResult, which starts as success. The returned
 * boolean and the output therefore describe separate things: whether the transaction call
 * succeeded, and whether the strip was allowed.
 */
using System;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.VCS.Handlers.Resources;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentStripCommandHandler :
        IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, StripCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentStripCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            
            _repository = repository;
        }

        public bool TryHandle(StripCommand input, out IFallibleCommandOutput<EmptyOutput> output)
        {
            ThrowIf.Argument.IsNull(input);

            var outputResult = FallibleCommandOutput.Success();

            var transactionResult = _repository.TryExecuteVCSWriteTransaction(vcsWriteConnection =>
            {
                var stripResult = vcsWriteConnection.TryStrip(input.CommitId);

                // HasNonlocalCommit and HasUncommitedChanges become failures whose text is built
                // by Strings.CanNotStrip with the matching reason. Any other value throws
                // ArgumentOutOfRangeException from inside the transaction body.
                switch (stripResult)
                {
                    case StripResult.Success:
                        return;
                    case StripResult.HasNonlocalCommit:
                        outputResult = FallibleCommandOutput.Fail(Strings.CanNotStrip(Strings.NonlocalCommitStripError));
                        return;
                    case StripResult.HasUncommitedChanges:
                        outputResult = FallibleCommandOutput.Fail(Strings.CanNotStrip(Strings.HasUncommitedChangesStripError));
                        return;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(stripResult));
                }
            }, ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Strip);

            // outputResult keeps the Success value unless the lambda assigned a failure before
            // this line.
            output = outputResult;

            return transactionResult;
        }
    }
}
