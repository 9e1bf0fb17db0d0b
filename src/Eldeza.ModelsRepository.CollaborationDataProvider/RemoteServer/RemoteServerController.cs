/*
 * Syncs the local branches, commits and transactions with a remote project through the
 * collaboration client, and records which commit ids the server holds. Two side files back it: one
 * with those commit ids, rewritten whole after each sync, and one with the server configuration,
 * which holds zero or one record. A pull fetches branches and commits, downloads transactions only
 * for commits not known locally, then stores transactions, branches and commits in that order. A
 * push sends only commits not yet marked as held, after their transactions and branches. Both read
 * the configuration first, so they throw when no server is set.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.Commits;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.RemoteServer
{
    /// <summary>
    /// Pulls from and pushes to the server of the project's collaboration configuration through the collaboration client;
    /// a project without one is attached to no server and refuses both. The ids of the commits the server holds are
    /// kept in the file beside the project's one.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class RemoteServerController : Disposable, IProjectDataProvider, IRemoteServerController
    {
        private const string FileExtension = ".server";
        private const string ConfigurationFileExtension = ".serverconfig";

        private readonly IDataStream _dataStream;
        /// <summary>
        /// Holds at most one configuration record: one bool followed by two strings.
        /// </summary>
        private readonly IDataStream _configurationStream;
        private readonly ICollaborationVCSClient _client;
        private readonly IVCSController _vcsController;
        private readonly ICommitsProvider _commitsProvider;
        private readonly IEditableBranchesProvider _branchesProvider;
        private readonly IEditableTransactionsProvider _transactionsProvider;
        /// <summary>
        /// Grows after each pull and push and is emptied when the server changes; a push skips
        /// every commit in it.
        /// </summary>
        private readonly HashSet<CommitId> _serverCommitIds = new();
        /// <summary>
        /// Starts from the configuration the project came with; OpenExistingData falls back to the
        /// saved one only while this is null.
        /// </summary>
        private ICollaborationProjectConfiguration? _configuration;

        public RemoteServerController(IProjectConfiguration projectConfiguration, IConcurrentBinaryDataStreamFactory dataStreamFactory,
            ICollaborationVCSClient client, IVCSController vcsController, ICommitsProvider commitsProvider,
            IEditableBranchesProvider branchesProvider, IEditableTransactionsProvider transactionsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(client, nameof(client));
            Guard.ThrowIf.Argument.IsNull(vcsController, nameof(vcsController));
            Guard.ThrowIf.Argument.IsNull(commitsProvider, nameof(commitsProvider));
            Guard.ThrowIf.Argument.IsNull(branchesProvider, nameof(branchesProvider));
            Guard.ThrowIf.Argument.IsNull(transactionsProvider, nameof(transactionsProvider));

            _client = client;
            _vcsController = vcsController;
            _commitsProvider = commitsProvider;
            _branchesProvider = branchesProvider;
            _transactionsProvider = transactionsProvider;
            _configuration = projectConfiguration.CollaborationProjectConfiguration;
            _dataStream = ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, FileExtension);
            // The server the project is attached to is kept beside its commits, so a project opened again
            // without a configuration of its own stays attached (Eldeza.Api.CollaborationRepository opens a repository once a step).
            _configurationStream = ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, ConfigurationFileExtension);
        }

        public bool AttachedToServer => _configuration != null;

        public ICollaborationProjectConfiguration GetCurrentConfiguration() =>
            _configuration ?? throw new InvalidOperationException("The project is attached to no collaboration server");

        public void SetNewConfiguration(ICollaborationProjectConfiguration configuration)
        {
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
            _configuration = configuration;
            // The client is pointed at the new server before anything is sent to it.
            _client.BaseUrl = configuration.ServerUrl;
            // Another server holds other commits: they are known again after the next pull.
            _serverCommitIds.Clear();
            // Saved before the configuration, so the emptied id list and the new server are both
            // on disk once this returns.
            SaveServerCommitIds();
            SaveConfiguration();
        }

        /// <summary>
        /// Returned as a new HashSet, so callers do not see later syncs.
        /// </summary>
        public ReadOnlySet<CommitId> GetServerCommitIds() => _serverCommitIds.ToHashSet();

        public async Task PullAsync(CancellationToken cancellationToken)
        {
            var project = GetCurrentConfiguration().RemoteProjectName;
            // All the requests finish before any local store changes, so a failed or cancelled
            // request leaves the local data as it was.
            var branches = await _client.GetBranchesAsync(project, cancellationToken).ConfigureAwait(false);
            var commits = await _client.GetCommitsAsync(project, cancellationToken).ConfigureAwait(false);

            // Known ids are taken once up front, so a server commit already present locally is
            // neither added again nor has its transactions fetched.
            var knownCommitIds = _commitsProvider.GetCommits().AsEnumerable().Select(commit => commit.Id).ToHashSet();
            var newCommits = commits.Where(commit => !knownCommitIds.Contains(commit.Id)).ToList();
            // The server refuses a request for no transactions: with no new commits there is nothing to ask for.
            var transactions = newCommits.Count == 0
                ? Array.Empty<Transaction>()
                : await _client.GetTransactionsAsync(project,
                    newCommits.SelectMany(commit => commit.TransactionsIds), cancellationToken).ConfigureAwait(false);

            foreach (var transaction in transactions)
            {
                // Transactions are stored first, so the commits added below never name a
                // transaction the provider lacks.
                _transactionsProvider.AddTransaction(transaction);
            }

            // Every server branch is put, whether new or known, and replaces any local branch with
            // the same id.
            _branchesProvider.PutBranches(branches);
            // Only the unknown commits are added, in the order the server returned them.
            _vcsController.PutCommits(newCommits);
            // All server commits, not just the new ones, are marked as held, so a later push skips
            // them.
            _serverCommitIds.UnionWith(commits.Select(commit => commit.Id));
            SaveServerCommitIds();
        }

        public Task PushAllAsync(CancellationToken cancellationToken) =>
            PushAsync(_commitsProvider.GetCommits().AsEnumerable().ToList(), cancellationToken);

        public Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(commitToPush, nameof(commitToPush));
            var ancestors = new HashSet<CommitId>();
            // A depth-first walk from the commit over both parents that collects the commit and
            // each of its ancestors.
            var toVisit = new Stack<CommitId>(new[] { commitToPush });
            while (toVisit.Count > 0)
            {
                var commit = _commitsProvider.GetCommit(toVisit.Pop());
                // A commit reached twice, for example through both sides of a merge, is expanded
                // only once because Add returns false for repeats.
                if (!ancestors.Add(commit.Id))
                {
                    continue;
                }

                foreach (var parentId in new[] { commit.ParentId, commit.SecondParentId })
                {
                    // Neither a missing second parent (null) nor the empty id that stands for the
                    // root's parent is followed.
                    if (parentId != null && !parentId.Equals(CommitId.EmptyId))
                    {
                        toVisit.Push(parentId);
                    }
                }
            }

            // Filtering the full list instead of sending the set keeps the commits in local
            // creation order.
            return PushAsync(_commitsProvider.GetCommits().AsEnumerable().Where(commit => ancestors.Contains(commit.Id)).ToList(),
                cancellationToken);
        }

        /// <summary>
        /// Posts the commits the server does not hold yet, after their transactions and branches.
        /// </summary>
        private async Task PushAsync(IReadOnlyList<Commit> commits, CancellationToken cancellationToken)
        {
            var project = GetCurrentConfiguration().RemoteProjectName;
            // Local commits A,B,C with A already held send only B and C, together with their
            // transactions and the distinct branches B and C belong to.
            var newCommits = commits.Where(commit => !_serverCommitIds.Contains(commit.Id)).ToList();
            var transactions = newCommits.SelectMany(commit => commit.TransactionsIds).Select(_transactionsProvider.GetTransaction);
            var branches = newCommits.Select(commit => commit.BranchId).Distinct().Select(_branchesProvider.GetBranch);

            // Posted in the order transactions, branches, commits, so the server has everything a
            // commit refers to when the commit arrives. If a post throws, nothing is marked as
            // held and the next push sends the same commits again.
            await _client.PostTransactionsAsync(project, transactions.ToList(), cancellationToken).ConfigureAwait(false);
            await _client.PostBranchesAsync(project, branches.ToList(), cancellationToken).ConfigureAwait(false);
            await _client.PostCommitsAsync(project, newCommits, cancellationToken).ConfigureAwait(false);
            // Only after all three posts succeed are the sent commits recorded as held.
            _serverCommitIds.UnionWith(newCommits.Select(commit => commit.Id));
            SaveServerCommitIds();
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            // Server ids are loaded first; a configuration the project came with wins over the
            // saved one, and only the first saved record is used.
            _serverCommitIds.UnionWith(_dataStream.ReadAll(stream => stream.DeserializeCommitId()));
            _configuration ??= _configurationStream.ReadAll(stream =>
                new CollaborationProjectConfiguration(stream.DeserializeBool(), stream.DeserializeString(), stream.DeserializeString())).FirstOrDefault();
            if (_configuration != null)
            {
                // The client's base url changes only when some configuration is known.
                _client.BaseUrl = _configuration.ServerUrl;
            }
        }

        public void InitializeBlankData()
        {
            // Writes an empty id list and the current configuration, or an empty configuration
            // file when there is none.
            SaveServerCommitIds();
            SaveConfiguration();
        }

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
            _configurationStream.Dispose();
        }

        private void SaveConfiguration()
        {
            ThrowIfDisposed();
            // Zero or one record: with no configuration the file is truncated to empty, which
            // OpenExistingData reads back as null.
            var configurations = _configuration == null ? Array.Empty<ICollaborationProjectConfiguration>() : new[] { _configuration };
            _configurationStream.WriteAll(configurations, (stream, configuration) =>
            {
                // The write order (bool, server url, remote project name) must match the read
                // order in OpenExistingData: one bool, then two strings.
                stream.SerializeBool(configuration.CreateNewRemoteProject);
                stream.SerializeString(configuration.ServerUrl);
                stream.SerializeString(configuration.RemoteProjectName);
            });
        }

        private void SaveServerCommitIds()
        {
            ThrowIfDisposed();
            // Rewrites every held id; the order HashSet yields them in does not matter because
            // they are loaded back into a set.
            _dataStream.WriteAll(_serverCommitIds, (stream, id) => stream.SerializeCommitId(id));
        }
    }
}
