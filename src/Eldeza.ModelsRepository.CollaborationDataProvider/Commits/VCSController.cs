/*
 * Keeps the project's commit graph as a list in creation order, loaded from a side file and
 * extended by appending records to it, and answers graph queries over that list. Commit and
 * PutCommits append only the new records to the file, while Strip rewrites the whole file.
 * Checkout and Merge both build the first-parent chains of two commits from the root, count their
 * shared prefix and work on the commits after it. Merge then calls Commit itself to record the
 * merge commit, and it is the only method that asks the transactions provider for transaction
 * bodies.
 */
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Utils.Commits;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.Commits
{
    /// <summary>
    /// The project's commit graph, kept in the file beside the project's one in the order the commits were made. Moving
    /// between commits follows first parents: a merge commit holds the merged branch's transactions itself.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class VCSController : Disposable, IProjectDataProvider, IVCSController, ICommitsProvider
    {
        private const string FileExtension = ".commits";

        private readonly IDataStream _dataStream;
        private readonly ICommitsSerializer _serializer;
        /// <summary>
        /// Used only to turn transaction ids into transactions for merge results.
        /// </summary>
        private readonly IEditableTransactionsProvider _transactionsProvider;
        /// <summary>
        /// Order matches the record order in the file: loaded records first, then appended ones.
        /// </summary>
        private readonly List<Commit> _commits = new();

        public VCSController(IProjectConfiguration projectConfiguration, IConcurrentBinaryDataStreamFactory dataStreamFactory,
            ICommitsSerializer serializer, IEditableTransactionsProvider transactionsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            Guard.ThrowIf.Argument.IsNull(transactionsProvider, nameof(transactionsProvider));

            _serializer = serializer;
            _transactionsProvider = transactionsProvider;
            _dataStream = ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, FileExtension);
        }

        public ConstantList<Commit> GetCommits() => _commits.ToConstantList();

        public Commit GetCommit(CommitId commitId)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            // A linear search that throws when the id is unknown or duplicated, so a path walk
            // fails at once on a broken chain.
            return _commits.Single(commit => commit.Id.Equals(commitId));
        }

        /// <summary>
        /// Every commit is scanned and either parent may match, so a merge commit is a child of
        /// both of its parents; a commit without children gives an empty set.
        /// </summary>
        public ConstantSet<CommitId> GetDirectChildren(CommitId commitId) =>
            _commits.Where(commit => commitId.Equals(commit.ParentId) || commitId.Equals(commit.SecondParentId))
                .Select(commit => commit.Id)
                .ToConstantSet();

        public HashSet<CommitId> GetAllDescendants(CommitId commitId) =>
            new ConstantCommitsProvider(_commits.ToConstantList()).GetAllDescendants(commitId).ToHashSet();

        public CommitId Commit(string message, IEnumerable<TransactionId> transactionIds, CommitId parentId, BranchId branchId,
            CommitId? secondParentId)
        {
            ThrowIfDisposed();
            // The transaction ids are copied into a list, so later changes to the caller's
            // sequence do not change the commit; each call makes a new commit id.
            var commit = new Commit(new CommitId(), parentId, branchId, transactionIds.ToList(), message, secondParentId);
            _commits.Add(commit);
            // Only the new record is written, at the stream's current position; after
            // OpenExistingData has read every record that position is the end of the file.
            _serializer.Serialize(_dataStream, commit);
            _dataStream.Flush();
            return commit.Id;
        }

        public CheckoutInfo Checkout(CommitId currentCommitId, CommitId targetCommitId)
        {
            var currentPath = GetFirstParentPath(currentCommitId);
            var targetPath = GetFirstParentPath(targetCommitId);
            // Both paths start at the root, so counting equal ids pair by pair gives the shared
            // prefix: a current path A,B,C and a target path A,B,D,E give 2.
            var commonLength = currentPath.Zip(targetPath).TakeWhile(pair => pair.First.Id.Equals(pair.Second.Id)).Count();

            // Commits after the prefix are undone newest first, each with its transactions
            // reversed: for the paths above, C's transactions t1,t2 give t2,t1.
            var toUnapply = currentPath.Skip(commonLength).Reverse().SelectMany(commit => commit.TransactionsIds.Reverse());
            // The target's commits after the prefix are applied oldest first in their own order,
            // D's transactions and then E's.
            var toApply = targetPath.Skip(commonLength).SelectMany(commit => commit.TransactionsIds);
            return new CheckoutInfo(toUnapply.ToList(), toApply.ToList());
        }

        public bool CanMerge(CommitId currentCommitId, CommitId commitToMerge, out TransactionsMergeFailureReason failureReason)
        {
            failureReason = TransactionsMergeFailureReason.NoCommitsInLocal;
            // A commit already in the current one's history brings nothing to merge.
            return GetFirstParentPath(currentCommitId).All(commit => !commit.Id.Equals(commitToMerge));
        }

        public TransactionsMergeResult Merge(CommitId currentCommitId, CommitId commitToMerge)
        {
            var currentPath = GetFirstParentPath(currentCommitId);
            var otherPath = GetFirstParentPath(commitToMerge);
            // Same shared-prefix count as in Checkout; the last commit of that prefix is the
            // common ancestor along first parents.
            var commonLength = currentPath.Zip(otherPath).TakeWhile(pair => pair.First.Id.Equals(pair.Second.Id)).Count();

            // These are the transactions made on the current side after the prefix; each id must
            // be known to the transactions provider.
            var local = TransactionsAfter(currentPath, commonLength);
            var other = TransactionsAfter(otherPath, commonLength);
            // The merge commit carries only the other side's transaction ids and takes the current
            // commit's branch, with the current commit as first parent and the merged one as
            // second. Commit writes it to the file before the result is built.
            var mergeCommitId = Commit(Resources.Strings.Merge, other.AsEnumerable().Select(transaction => transaction.Id), currentCommitId,
                GetCommit(currentCommitId).BranchId, commitToMerge);
            return new TransactionsMergeResult(mergeCommitId, new MergedTransactions(local, other));
        }

        public void Strip(ReadOnlySet<CommitId> commitIds)
        {
            ThrowIfDisposed();
            // Copied into a HashSet for fast lookups during RemoveAll; only the listed ids are
            // removed, and their descendants stay unless they are listed too.
            var strippedIds = commitIds.AsEnumerable().ToHashSet();
            _commits.RemoveAll(commit => strippedIds.Contains(commit.Id));
            // A removal cannot be done by appending, so the remaining list is written anew and the
            // file is trimmed.
            _dataStream.WriteAll(_commits, _serializer.Serialize);
        }

        public void PutCommits(IEnumerable<Commit> commits)
        {
            ThrowIfDisposed();
            foreach (var commit in commits)
            {
                // Commits are added as given, with no check for known ids; RemoteServerController
                // passes only the commits it does not know yet.
                _commits.Add(commit);
                _serializer.Serialize(_dataStream, commit);
            }

            // One flush for the whole batch; the records were appended the same way Commit appends
            // them.
            _dataStream.Flush();
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            // Reading until the position reaches the length also leaves the stream at the end,
            // where later appends go.
            _commits.AddRange(_dataStream.ReadAll(_serializer.Deserialize));
        }

        public void InitializeBlankData()
        {
            ThrowIfDisposed();
            // Unlike the other providers this does not seek first: the file is cut at wherever the
            // stream stands, and later appends continue from there.
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
        }

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }

        /// <summary>
        /// The commits from the first one to the given one through first parents; none for the empty commit.
        /// </summary>
        private List<Commit> GetFirstParentPath(CommitId commitId)
        {
            var path = new List<Commit>();
            // Follows first parents back until the empty id, which the root commit has as its
            // parent; an id that is missing makes GetCommit throw.
            for (var id = commitId; !id.Equals(CommitId.EmptyId); id = path[^1].ParentId)
            {
                path.Add(GetCommit(id));
            }

            // Reversed so the list runs from the root, which the prefix comparison in Checkout and
            // Merge needs.
            path.Reverse();
            return path;
        }

        /// <summary>
        /// Skips the shared prefix and resolves each remaining transaction id, commit by commit in
        /// path order.
        /// </summary>
        private ConstantList<Transaction> TransactionsAfter(List<Commit> path, int commonLength) =>
            path.Skip(commonLength)
                .SelectMany(commit => commit.TransactionsIds)
                .Select(_transactionsProvider.GetTransaction)
                .ToConstantList();
    }
}
