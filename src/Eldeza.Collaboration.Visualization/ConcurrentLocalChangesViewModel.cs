/*
 * Presents the working copy's uncommitted changes and lets the user commit them, amend the current
 * commit, or undo and redo repository actions. Data is read from the client repository on
 * construction and again whenever a VCS or local-changes cache entry changes, and user actions go
 * out as repository commands through the commands client. The setters share one pattern: they
 * store the value, re-evaluate the command for the current mode, and notify the view, so most
 * state changes flow through properties rather than fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Eldeza.Editor.Basic.Events.UndoRedo;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;

namespace Eldeza.Collaboration.Visualization;

/// <summary>
/// Keeps the commit and amend form in step with VCS data. Cache change events are handled on the UI
/// thread.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLocalChangesViewModel : IConcurrentLocalChangesViewModel,
                                                        INotifyPropertyChanged,
                                                        IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
                                                        IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
{
    private readonly IConcurrentClientRepository _clientRepository;

    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly IConcurrentLocalChangesRepresentationBuilder _localChangesRepresentationBuilder;

    private readonly RelayCommand _createCommitCommand;

    private readonly RelayCommand _amendCommitCommand;

    private readonly RelayCommand _undoCommand;

    private readonly RelayCommand _redoCommand;

    /// <summary>
    /// Cached from the last local-changes refresh. Unlike the commit and amend checks, undo and
    /// redo availability is not re-queried on each evaluation.
    /// </summary>
    private bool _canUndo;

    private bool _canRedo;

    private bool _isCreateNewBranch;

    /// <summary>
    /// Chooses which of the two drafts CommitMessage reads and writes, and which command
    /// InvalidateCommitAndAmendCommands refreshes.
    /// </summary>
    private bool _amendButtonSelected;

    private bool _canCommitToCurrentBranch;

    private string _commitMessage = string.Empty;

    private string _amendMessage = string.Empty;

    private string _newBranchName = string.Empty;

    private string _currentBranchName = string.Empty;

    private IReadOnlyCollection<TransactionRepresentation> _changes = Array.Empty<TransactionRepresentation>();

    /// <summary>
    /// Taken from the VCS data on each refresh. It only fills the amend draft when that draft is
    /// empty.
    /// </summary>
    private string _currentCommitMessage = string.Empty;

    /// <summary>
    /// Arguments are checked before anything is stored. The commands are created before the initial
    /// load, because the property setters used during that load call Invalidate on them.
    /// </summary>
    public ConcurrentLocalChangesViewModel(IConcurrentClientRepository clientRepository,
                                           IConcurrentLocalChangesRepresentationBuilder localChangesRepresentationBuilder,
                                           IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(localChangesRepresentationBuilder, nameof(localChangesRepresentationBuilder));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _clientRepository = clientRepository;
        _localChangesRepresentationBuilder = localChangesRepresentationBuilder;
        _commandsClient = commandsClient;


        // Each command ignores its parameter. The can-execute delegate decides availability and
        // the execute delegate does the work.
        _createCommitCommand = new RelayCommand(_ => CanCommit(), _ => CreateCommitClicked());
        _amendCommitCommand = new RelayCommand(_ => CanAmend(), _ => AmendClicked());
        _undoCommand = new RelayCommand(_ => CanUndo(), _ => UndoClicked());
        _redoCommand = new RelayCommand(_ => CanRedo(), _ => RedoClicked());

        // Loads branch state and then the uncommitted changes, so the form starts with the same
        // data a cache event would supply.
        InvalidateVCSState();
        RebuildChanges();
    }

    public string CommitMessage
    {
        // Commit and amend each keep their own draft message. The value shown depends on the
        // selected mode.
        get => _amendButtonSelected ? _amendMessage : _commitMessage;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            if (_amendButtonSelected)
                _amendMessage = value;
            else
                _commitMessage = value;

            // Only the command for the current mode is re-evaluated.
            InvalidateCommitAndAmendCommands();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Its setter re-evaluates the command because both CanCommit and CanAmend validate the branch
    /// name.
    /// </summary>
    public string NewBranchName
    {
        get => _newBranchName;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _newBranchName = value;
            InvalidateCommitAndAmendCommands();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Toggling this changes which permission CanCommit and CanAmend consult, so the command is
    /// re-evaluated.
    /// </summary>
    public bool IsCreateNewBranch
    {
        get => _isCreateNewBranch;
        set
        {
            _isCreateNewBranch = value;
            InvalidateCommitAndAmendCommands();
            OnPropertyChanged();
        }
    }

    public bool AmendButtonSelected
    {
        get => _amendButtonSelected;
        set
        {
            _amendButtonSelected = value;
            // The amend draft is the current commit's message until the user edits it. Setting
            // CommitMessage here goes through its setter, so the command and the notification are
            // refreshed.
            CommitMessage = _amendButtonSelected
                                ? _amendMessage.IsEmpty()
                                      ? _currentCommitMessage
                                      : _amendMessage
                                : _commitMessage;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Exposed for the view. The commit check itself reads fresh VCS data rather than this value.
    /// </summary>
    public bool CanCommitToCurrentBranch
    {
        get => _canCommitToCurrentBranch;
        private set
        {
            _canCommitToCurrentBranch = value;
            OnPropertyChanged();
        }
    }

    public IReadOnlyCollection<TransactionRepresentation> Changes
    {
        get => _changes;
        private set
        {
            _changes = value;
            InvalidateCommitAndAmendCommands();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Stays empty while the current commit is the empty id.
    /// </summary>
    public string CommitInCurrentBranchName
    {
        get => _currentBranchName;
        private set
        {
            _currentBranchName = value;
            OnPropertyChanged();
        }
    }

    public ICommand CreateCommitCommand => _createCommitCommand;

    public ICommand AmendCommitCommand => _amendCommitCommand;

    public ICommand UndoCommand => _undoCommand;

    public ICommand RedoCommand => _redoCommand;

    public event PropertyChangedEventHandler? PropertyChanged;

    private void InvalidateVCSState()
    {
        IVCSData localData = _clientRepository.GetVCSData();
        bool canCommitToCurrentBranch = localData.CanCommitToCurrentBranch;
        if (!localData.CurrentCommitId.Equals(CommitId.EmptyId))
        {
            // The label is formatted from the current branch name.
            CommitInCurrentBranchName = Resources.Strings.CommitInCurrentBranch(localData.CurrentBranchName);
        }
        else
        {
            CommitInCurrentBranchName = string.Empty;
        }

        // With no branches at all, a new branch is forced and its name preset. In every other case
        // the branch name is cleared.
        if (!canCommitToCurrentBranch)
        {
            // When branches exist but the current one does not accept commits, IsCreateNewBranch
            // is left as the user set it. This method only ever turns it on.
            if (localData.Branches.Count == 0)
            {
                IsCreateNewBranch = true;
                NewBranchName = Resources.Strings.Main;
            }
            else
            {
                NewBranchName = string.Empty;
            }
        }
        else
        {
            NewBranchName = string.Empty;
        }

        // Assigned last, after the branch-name setters have already triggered command
        // re-evaluation against the same fresh VCS data.
        CanCommitToCurrentBranch = canCommitToCurrentBranch;
        // Each VCS refresh updates the current commit's message, which seeds an empty amend draft.
        _currentCommitMessage = localData.CurrentCommitMessage;
    }

    private void RebuildChanges()
    {
        IVCSLocalChangesData localData = _clientRepository.GetVCSLocalChangesData();
        // These flags are read by CanUndo and CanRedo.
        _canRedo = localData.CanRedo;
        _canUndo = localData.CanUndo;
        _undoCommand.Invalidate();
        _redoCommand.Invalidate();
        // Assigning through the setter re-evaluates the commit or amend command as well as
        // notifying the view.
        Changes = _localChangesRepresentationBuilder.BuildRepresentations(localData.UncommittedTransactions.AsReadOnly());
    }

    /// <summary>
    /// Commit needs a non-blank message and a valid new branch name if one is requested. It also
    /// needs permission for the current branch unless a new branch is made, and at least one
    /// uncommitted transaction.
    /// </summary>
    private bool CanCommit()
    {
        // VCS data is fetched on every evaluation, so the result follows the repository even
        // between cache events.
        IVCSData vcsData = _clientRepository.GetVCSData();
        if (InvalidBranchOrMessageForCommit(vcsData, _commitMessage))
            return false;

        if (!_isCreateNewBranch && !vcsData.CanCommitToCurrentBranch)
            return false;

        // With no uncommitted transactions there is nothing to commit, even with a valid message.
        return _clientRepository.GetVCSLocalChangesData().UncommittedTransactions.Count != 0;
    }

    private void CreateCommitClicked()
    {
        // The condition is checked again because the VCS state may have changed since the command
        // last evaluated CanExecute.
        if (!CanCommit())
            return;

        // In commit mode CommitMessage returns the commit draft, which is the value CanCommit
        // validated.
        if (_isCreateNewBranch)
            _commandsClient.SendCommand(new CreateCommitInNewBranchCommand(CommitMessage, NewBranchName));
        else
            _commandsClient.SendCommand(new CreateCommitCommand(CommitMessage));

        // Each reset goes through a setter, so the command is re-evaluated. With the message now
        // empty it becomes unavailable.
        NewBranchName = string.Empty;
        CommitMessage = string.Empty;
        IsCreateNewBranch = false;
    }

    /// <summary>
    /// Uses the same message and name rules as commit, applied to the amend draft. The permission
    /// checked depends on the mode: CanAmendCurrentCommitInNewBranch when a new branch is
    /// requested, CanAmendCurrentCommit otherwise.
    /// </summary>
    private bool CanAmend()
    {
        IVCSData vcsData = _clientRepository.GetVCSData();
        if (InvalidBranchOrMessageForCommit(vcsData, _amendMessage))
            return false;

        if (!IsCreateNewBranch && !vcsData.CanAmendCurrentCommit)
            return false;

        if (IsCreateNewBranch && !vcsData.CanAmendCurrentCommitInNewBranch)
            return false;

        return _clientRepository.GetVCSLocalChangesData().UncommittedTransactions.Count != 0;
    }

    private void AmendClicked()
    {
        if (!CanAmend())
            return;

        // While amend mode is on, CommitMessage returns the amend draft, which is the value
        // CanAmend validated.
        if (_isCreateNewBranch)
            _commandsClient.SendCommand(new AmendCommitInNewBranchCommand(CommitMessage, NewBranchName));
        else
            _commandsClient.SendCommand(new AmendCommitCommand(CommitMessage));

        NewBranchName = string.Empty;
        // CommitMessage is cleared while amend mode is still on, so the amend draft is the one
        // that gets emptied. Then amend mode is switched off and the commit draft is kept.
        CommitMessage = string.Empty;
        AmendButtonSelected = false;
        IsCreateNewBranch = false;
    }

    /// <summary>
    /// Returns the flag stored by RebuildChanges. It changes only after the next local-changes
    /// event and the Invalidate calls made there.
    /// </summary>
    private bool CanUndo()
    {
        return _canUndo;
    }

    private void UndoClicked()
    {
        _commandsClient.SendCommand(new RepositoryUndoCommand());
    }

    /// <summary>
    /// Same caching as CanUndo, using the redo flag.
    /// </summary>
    private bool CanRedo() => _canRedo;

    private void RedoClicked() => _commandsClient.SendCommand(new RepositoryRedoCommand());

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A VCS cache change refreshes branch state only. The work is synchronous, so a completed task
    /// is returned.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        InvalidateVCSState();
        return Task.CompletedTask;
    }

    /// <summary>
    /// A local-changes cache change rebuilds the change list and the undo and redo flags.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        RebuildChanges();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The other mode's command is refreshed when the mode switches, because the
    /// AmendButtonSelected setter assigns CommitMessage and that setter calls this method after the
    /// flag has changed.
    /// </summary>
    private void InvalidateCommitAndAmendCommands()
    {
        if (_amendButtonSelected)
            _amendCommitCommand.Invalidate();
        else
            _createCommitCommand.Invalidate();
    }

    /// <summary>
    /// A new branch name is invalid when it is blank or equals an existing branch name, ignoring
    /// case.
    /// </summary>
    private bool InvalidBranchOrMessageForCommit(IVCSData vcsData, string message)
    {
        ConstantList<Branch> branches = vcsData.Branches;
        // The name check applies only when a new branch is requested. Example: with an existing
        // branch "Main", the name "main" is rejected.
        var createNewBranchAndHasInvalidName = _isCreateNewBranch && (string.IsNullOrWhiteSpace(_newBranchName) ||
                                                                      branches.Any(b =>
                                                                          string.Equals(b.BranchName, _newBranchName,
                                                                              StringComparison.OrdinalIgnoreCase)));

        // A message of only spaces counts as blank and is rejected even when no new branch is
        // requested.
        return string.IsNullOrWhiteSpace(message) || createNewBranchAndHasInvalidName;
    }
}
