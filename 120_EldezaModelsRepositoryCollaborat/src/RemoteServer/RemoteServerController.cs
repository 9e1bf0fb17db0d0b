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

        private readonly IDataStream _dataStream;
        private readonly ICollaborationVCSClient _client;
        private readonly IVCSController _vcsController;
        private readonly ICommitsProvider _commitsProvider;
        private readonly IEditableBranchesProvider _branchesProvider;
        private readonly IEditableTransactionsProvider _transactionsProvider;
        private readonly HashSet<CommitId> _serverCommitIds = new();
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
            _dataStream = dataStreamFactory.CreateDataStream(projectConfiguration.ProjectLocation.FullPath + FileExtension,
                projectConfiguration.IsReadOnly);
        }

        public bool AttachedToServer => _configuration != null;

        public ICollaborationProjectConfiguration GetCurrentConfiguration() =>
            _configuration ?? throw new InvalidOperationException("The project is attached to no collaboration server");

        public void SetNewConfiguration(ICollaborationProjectConfiguration configuration)
        {
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
            _configuration = configuration;
            _client.BaseUrl = configuration.ServerUrl;
            // Another server holds other commits: they are known again after the next pull.
            _serverCommitIds.Clear();
            SaveServerCommitIds();
        }

        public ReadOnlySet<CommitId> GetServerCommitIds() => _serverCommitIds.ToHashSet();

        public async Task PullAsync(CancellationToken cancellationToken)
        {
            var project = GetCurrentConfiguration().RemoteProjectName;
            var branches = await _client.GetBranchesAsync(project, cancellationToken).ConfigureAwait(false);
            var commits = await _client.GetCommitsAsync(project, cancellationToken).ConfigureAwait(false);

            var knownCommitIds = _commitsProvider.GetCommits().AsEnumerable().Select(commit => commit.Id).ToHashSet();
            var newCommits = commits.Where(commit => !knownCommitIds.Contains(commit.Id)).ToList();
            var transactions = await _client.GetTransactionsAsync(project,
                newCommits.SelectMany(commit => commit.TransactionsIds), cancellationToken).ConfigureAwait(false);

            foreach (var transaction in transactions)
            {
                _transactionsProvider.AddTransaction(transaction);
            }

            _branchesProvider.PutBranches(branches);
            _vcsController.PutCommits(newCommits);
            _serverCommitIds.UnionWith(commits.Select(commit => commit.Id));
            SaveServerCommitIds();
        }

        public Task PushAllAsync(CancellationToken cancellationToken) =>
            PushAsync(_commitsProvider.GetCommits().AsEnumerable().ToList(), cancellationToken);

        public Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(commitToPush, nameof(commitToPush));
            var ancestors = new HashSet<CommitId>();
            var toVisit = new Stack<CommitId>(new[] { commitToPush });
            while (toVisit.Count > 0)
            {
                var commit = _commitsProvider.GetCommit(toVisit.Pop());
                if (!ancestors.Add(commit.Id))
                {
                    continue;
                }

                foreach (var parentId in new[] { commit.ParentId, commit.SecondParentId })
                {
                    if (parentId != null && !parentId.Equals(CommitId.EmptyId))
                    {
                        toVisit.Push(parentId);
                    }
                }
            }

            return PushAsync(_commitsProvider.GetCommits().AsEnumerable().Where(commit => ancestors.Contains(commit.Id)).ToList(),
                cancellationToken);
        }

        /// <summary>
        /// Posts the commits the server does not hold yet, after their transactions and branches.
        /// </summary>
        private async Task PushAsync(IReadOnlyList<Commit> commits, CancellationToken cancellationToken)
        {
            var project = GetCurrentConfiguration().RemoteProjectName;
            var newCommits = commits.Where(commit => !_serverCommitIds.Contains(commit.Id)).ToList();
            var transactions = newCommits.SelectMany(commit => commit.TransactionsIds).Select(_transactionsProvider.GetTransaction);
            var branches = newCommits.Select(commit => commit.BranchId).Distinct().Select(_branchesProvider.GetBranch);

            await _client.PostTransactionsAsync(project, transactions.ToList(), cancellationToken).ConfigureAwait(false);
            await _client.PostBranchesAsync(project, branches.ToList(), cancellationToken).ConfigureAwait(false);
            await _client.PostCommitsAsync(project, newCommits, cancellationToken).ConfigureAwait(false);
            _serverCommitIds.UnionWith(newCommits.Select(commit => commit.Id));
            SaveServerCommitIds();
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            while (_dataStream.Position != _dataStream.Length)
            {
                _serverCommitIds.Add(_dataStream.DeserializeCommitId());
            }
        }

        public void InitializeBlankData() => SaveServerCommitIds();

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }

        private void SaveServerCommitIds()
        {
            ThrowIfDisposed();
            _dataStream.SeekToBegin();
            foreach (var id in _serverCommitIds)
            {
                _dataStream.SerializeCommitId(id);
            }

            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
        }
    }
}
