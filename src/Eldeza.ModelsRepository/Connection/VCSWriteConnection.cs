/*
 * Exposes version-control write operations on the data provider through a struct whose methods
 * check their arguments and forward them to the write access. Commit, amend, checkout, strip,
 * configuration and branch-rename calls complete synchronously. Pull and push run the provider's
 * async methods on the thread pool and block until they finish. Rollback and Cleanup let the same
 * value act as a rollback and cleanup participant.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.ModelsRepository.DataProviderAccess;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.Connection
{
    [PublicAPI]
    public struct VCSWriteConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        private readonly IDataProviderReadAccess _readAccess;
        private readonly IDataProviderWriteAccess _writeAccess;

        /// <summary>
        /// Both accesses are required. A default instance skips this constructor and leaves both
        /// fields null.
        /// </summary>
        public VCSWriteConnection(
            IDataProviderReadAccess readAccess,
            IDataProviderWriteAccess writeAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(writeAccess, nameof(writeAccess));

            _readAccess = readAccess;
            _writeAccess = writeAccess;
        }

        public CommitId CreateCommit(string message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            return _writeAccess.CreateCommit(message);
        }

        public CommitId CreateCommitInNewBranch(string message, string branchName)
        {
            Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            return _writeAccess.CreateCommitInNewBranch(message, branchName);
        }

        public CommitId AmendCurrentCommit(string message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            return _writeAccess.AmendCurrentCommit(message);
        }

        public CommitId AmendCurrentCommitInNewBranch(string message, string branchName)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
            Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));
            return _writeAccess.AmendCurrentCommitInNewBranch(message, branchName);
        }

        public void Checkout(CommitId commitId)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            _writeAccess.Checkout(commitId);
        }

        /// <summary>
        /// The outcome comes back as the provider's StripResult value rather than a bool.
        /// </summary>
        public StripResult TryStrip(CommitId commitId)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            return _writeAccess.TryStrip(commitId);
        }

        public void SetNewConfiguration(Eldeza.Core.Container.ProjectScope.ICollaborationProjectConfiguration configuration)
        {
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
            _writeAccess.SetNewServerConfiguration(configuration);
        }

        public void RenameBranch(BranchId id, string newName)
        {
            Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            _writeAccess.RenameBranch(id, newName);
        }

        public void Pull(CancellationToken cancellationToken)
        {
            // The field is copied to a local because a lambda inside a struct cannot capture this;
            // the copy refers to the same write access.
            var writeAccess = _writeAccess;
            // The async pull runs on a thread-pool thread while the caller blocks on it, and
            // GetAwaiter().GetResult() rethrows the original exception rather than an
            // AggregateException. If the token is already cancelled, Task.Run never starts the
            // work and the wait throws a cancellation exception.
            Task.Run(() =>
                {
                    return writeAccess.PullAsync(cancellationToken);
                }, cancellationToken)
                .GetAwaiter()
                .GetResult();
        }

        public void PushAll(CancellationToken cancellationToken)
        {
            var writeAccess = _writeAccess;
            Task.Run(() =>
                {
                    return writeAccess.PushAllAsync(cancellationToken);
                }, cancellationToken)
                .GetAwaiter()
                .GetResult();
        }

        /// <summary>
        /// Follows the same blocking pattern as Pull. commitToPush is checked first, so nothing is
        /// scheduled when the commit id is null.
        /// </summary>
        public void PushToCommit(CommitId commitToPush, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(commitToPush, nameof(commitToPush));

            var writeAccess = _writeAccess;
            Task.Run(() =>
                {
                    return writeAccess.PushToCommitAsync(commitToPush, cancellationToken);
                }, cancellationToken)
                .GetAwaiter()
                .GetResult();
        }

        public void Rollback() => _writeAccess.Rollback();

        public void Cleanup() => _writeAccess.Cleanup();
    }
}
