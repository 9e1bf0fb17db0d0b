/*
 * View model for the commit list. It rebuilds commit representations from a VCS data snapshot
 * through a tree builder created for each rebuild, and it exposes push, pull, merge and checkout
 * commands. It also tracks pane visibility and error text for binding. A VCS data cache change
 * triggers a rebuild, refreshes the server pane and clears the error. A local changes cache change
 * only recomputes CanCheckout. Errors from merge, checkout and the context menu arrive through
 * OnErrorChanged, while sync command errors are written directly.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.Windows.Input;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Visualization;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCommitsListViewModel : IConcurrentCommitsListViewModel, INotifyPropertyChanged,
    IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// This is the parent of each per-rebuild lifetime and is also handed to the context menu
    /// provider factory.
    /// </summary>
    private readonly ILifetime _ownLifetime;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentUIDispatcherManager _dispatcherManager;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentCommitCommandsExecutor _commandsExecutor;
    private readonly ICommitContextMenuCommandsProvider _commitContextMenuCommandsProvider;

    private readonly IFactory<ConstantList<Branch>, CommitsCollection, IConcurrentCommitsTreeBuilder>
        _concurrentCommitsTreeBuilderFactory;

    private string _errorMessage;
    /// <summary>
    /// It starts as an empty array rather than null, so bindings see an empty list until the first
    /// dispatched rebuild assigns Commits.
    /// </summary>
    private IReadOnlyCollection<CommitRepresentation> _commits = Array.Empty<CommitRepresentation>();
    private CommitRepresentation _selectedCommit;
    private bool _syncingPaneIsVisible;
    private bool _serverCommandsPaneIsVisible;
    private bool _errorPanelIsVisible;
    private bool _canCheckout;
    private bool _canPushSelectedCommit;

    public ConcurrentCommitsListViewModel(
        ILifetime ownLifetime,
        IConcurrentClientRepository clientRepository,
        IConcurrentUIDispatcherManager dispatcherManager,
        IConcurrentRepositoryCommandsClient commandsClient,
        IFactory<ConstantList<Branch>, CommitsCollection, IConcurrentCommitsTreeBuilder>
            concurrentCommitsTreeBuilderFactory,
        IFactory<Action<string>, ICommitContextMenuCommandsProvider> commitsContextMenuCommandsProviderFactory,
        IConcurrentCommitCommandsExecutor commandsExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandsExecutor);
        Guard.ThrowIf.Argument.IsNull(commitsContextMenuCommandsProviderFactory);
        Guard.ThrowIf.Argument.IsNull(dispatcherManager);
        Guard.ThrowIf.Argument.IsNull(ownLifetime);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(concurrentCommitsTreeBuilderFactory);

        _ownLifetime = ownLifetime;
        _clientRepository = clientRepository;
        _dispatcherManager = dispatcherManager;
        _commandsClient = commandsClient;
        _concurrentCommitsTreeBuilderFactory = concurrentCommitsTreeBuilderFactory;
        _commandsExecutor = commandsExecutor;
        PushCommand = new DelegateAsyncCommand(_ => PushAsync(), false);
        PushSelectedCommitCommand = new DelegateAsyncCommand(_ => PushSelectedCommitAsync(), false);
        PullCommand = new DelegateAsyncCommand(_ => PullAsync(), false);
        MergeCommand = new DelegateAsyncCommand(_ => MergeCommitAsync(), false);
        CheckoutCommand = new DelegateAsyncCommand(_ => CheckoutCommitAsync(), false);
        // The provider shares OnErrorChanged, so context menu failures appear in the same error
        // panel. It must exist before RebuildCommits, because the tree builder receives it.
        _commitContextMenuCommandsProvider =
            commitsContextMenuCommandsProviderFactory.Create(ownLifetime, OnErrorChanged);

        // These calls fill the initial state. Later updates arrive only through the OnRaise
        // handlers.
        RebuildCommits();
        InvalidateServerState();
    }

    public ICommand PushCommand { get; }
    public ICommand PushSelectedCommitCommand { get; }
    public ICommand PullCommand { get; }
    public ICommand MergeCommand { get; }
    public ICommand CheckoutCommand { get; }

    public IReadOnlyCollection<CommitRepresentation> Commits
    {
        get => _commits;
        private set
        {
            _commits = value;
            OnPropertyChanged();
        }
    }

    public CommitRepresentation SelectedCommit
    {
        get => _selectedCommit;
        set
        {
            _selectedCommit = value;
            OnPropertyChanged();
            // Each assignment recomputes both CanPushSelectedCommit and CanCheckout. Assigning
            // null makes both false.
            OnSelectedCommitChanged(value);
        }
    }

    public bool SyncingPaneIsVisible
    {
        get => _syncingPaneIsVisible;
        private set
        {
            _syncingPaneIsVisible = value;
            OnPropertyChanged();
        }
    }

    public bool ServerCommandsPaneIsVisible
    {
        get => _serverCommandsPaneIsVisible;
        private set
        {
            _serverCommandsPaneIsVisible = value;
            OnPropertyChanged();
        }
    }

    public bool ErrorPanelIsVisible
    {
        get => _errorPanelIsVisible;
        set
        {
            _errorPanelIsVisible = value;
            OnPropertyChanged();
        }
    }

    public string ErrorMessage
    {
        get => _errorMessage;
        private set
        {
            _errorMessage = value;
            OnPropertyChanged();
        }
    }

    public bool CanCheckout
    {
        get => _canCheckout;
        private set
        {
            _canCheckout = value;
            OnPropertyChanged();
        }
    }

    public bool CanPushSelectedCommit
    {
        get => _canPushSelectedCommit;
        private set
        {
            _canPushSelectedCommit = value;
            OnPropertyChanged();
        }
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    private void OnSelectedCommitChanged(CommitRepresentation commitRepresentation)
    {
        CalculateCanPushSelectedCommit(commitRepresentation);
        CalculateCanCheckout(commitRepresentation);
    }

    private void InvalidateServerState()
    {
        // The snapshot is read on the calling thread. Only the property assignment is dispatched,
        // and InvokeAsync is not awaited.
        var vcsData = _clientRepository.GetVCSData();

        _dispatcherManager.InvokeAsync(() =>
        {
            ServerCommandsPaneIsVisible = vcsData.IsAttachedToServer;
            return Task.CompletedTask;
        });
    }

    private void RebuildCommits()
    {
        var vcsData = _clientRepository.GetVCSData();
        IReadOnlyList<CommitRepresentation> representations;
        // The builder lives only for this one rebuild. Representations are computed synchronously
        // inside the scope, before it is disposed. Only the assignment to Commits is queued to the
        // dispatcher.
        using (var cycleLifetime = _ownLifetime.CreateLifetime())
        {
            // The commits collection combines the local commits with the commit IDs known to the
            // server.
            var treeBuilder = _concurrentCommitsTreeBuilderFactory.Create(cycleLifetime, vcsData.Branches,
                new CommitsCollection(vcsData.LocalCommits, vcsData.ServerCommitIds));

            representations = treeBuilder.BuildRepresentations(vcsData.CurrentCommitId, _commitContextMenuCommandsProvider);
            _dispatcherManager.InvokeAsync(() =>
            {
                Commits = representations;
                return Task.CompletedTask;
            });
        }
    }

    /// <summary>
    /// NotNullWhen(true) lets callers use the commit without a null check after a true result. As a
    /// side effect, it updates the bound CanCheckout property.
    /// </summary>
    private bool CalculateCanCheckout([NotNullWhen(true)] CommitRepresentation commit) =>
        CanCheckout = commit is not null && _commandsExecutor.CanCheckout();

    /// <summary>
    /// The result is false for a null selection or for CommitId.EmptyId; any other commit can be
    /// pushed.
    /// </summary>
    private bool CalculateCanPushSelectedCommit([NotNullWhen(true)] CommitRepresentation commit) =>
        CanPushSelectedCommit = commit is not null && !commit.CommitId.Equals(CommitId.EmptyId);

    private Task MergeCommitAsync()
    {
        // With no selection, EmptyId is passed rather than null, so the executor's null guard does
        // not throw.
        var commitId = SelectedCommit?.CommitId ?? CommitId.EmptyId;
        return _commandsExecutor.MergeCommitAsync(commitId, OnErrorChanged);
    }

    private Task CheckoutCommitAsync()
    {
        // This is recomputed at execution time because uncommitted changes may have appeared since
        // the selection was made; the executor also checks again.
        if (!CalculateCanCheckout(SelectedCommit))
        {
            return Task.CompletedTask;
        }

        return _commandsExecutor.CheckoutCommitAsync(SelectedCommit.CommitId, OnErrorChanged);
    }

    private Task PushAsync()
    {
        return ExecuteVCSSyncingCommand(new PushAllCommand());
    }

    private Task PushSelectedCommitAsync()
    {
        if (!CalculateCanPushSelectedCommit(SelectedCommit))
        {
            return Task.CompletedTask;

        }

        return ExecuteVCSSyncingCommand(new PushSelectedCommitCommand(SelectedCommit.CommitId));
    }

    private Task PullAsync()
    {
        return ExecuteVCSSyncingCommand(new PullCommand());
    }

    private async Task ExecuteVCSSyncingCommand(IRepositoryCommand<VcsCommandResult> command)
    {
        // The command runs only while the server pane is shown and no sync is in progress, so a
        // second click during a sync is ignored. The two panes are swapped for the duration of the
        // command.
        if (ServerCommandsPaneIsVisible && SyncingPaneIsVisible is false)
        {
            SyncingPaneIsVisible = true;
            ServerCommandsPaneIsVisible = false;
            try
            {
                var result = await _commandsClient.ExecuteCommandAsync(command).ConfigureAwait(true);
                // An error is shown only when the output is a VcsCommandResult whose IsSuccessful
                // is false. Any other output is ignored without a message.
                if (result.TryGetOutput(out VcsCommandResult commandResult) &&
                    commandResult.IsSuccessful == false)
                {
                    ErrorMessage = commandResult.ErrorMessage;
                    ErrorPanelIsVisible = true;
                }
            }
            finally
            {
                SyncingPaneIsVisible = false;
                ServerCommandsPaneIsVisible = true;
            }
        }
    }

    private void OnErrorChanged(string errorString)
    {
        ErrorMessage = errorString;
        // Empty or whitespace text hides the panel. Because the executor passes string.Empty on
        // success, a successful merge or checkout clears an earlier error.
        ErrorPanelIsVisible = !string.IsNullOrWhiteSpace(errorString);
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// The handler rebuilds the commits, refreshes the server pane and queues clearing of the
    /// error. It returns a completed task at once, without awaiting the dispatched work.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy,
        IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        RebuildCommits();
        InvalidateServerState();
        _dispatcherManager.InvokeAsync(() =>
        {
            ErrorMessage = string.Empty;
            ErrorPanelIsVisible = false;
            return Task.CompletedTask;
        });
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only CanCheckout is recomputed here, for the current selection, and it is set directly
    /// rather than through the dispatcher.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs>
        pack)
    {
        CalculateCanCheckout(SelectedCommit);
        return Task.CompletedTask;
    }
}
