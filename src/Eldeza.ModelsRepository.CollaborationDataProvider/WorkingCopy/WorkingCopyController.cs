// ReSharper disable LoopCanBeConvertedToQuery

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Collaboration.VCS.Utils.Commits;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.Commits;
using Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.RepositoryEventPublisher;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.StructLinq;
using System.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// Keeps a models repository in step with the version-control commit tree for one data-provider
/// lifetime scope. The constructor first replays the operations applied in each external
/// repository's working copy, then checks out from the empty commit to the stored head and wraps
/// the result in a RepositoryWorkingCopy. Commit, amend, checkout, strip and merge all move the
/// head through the private helpers, which eject local transactions, unapply and apply transactions
/// by id, store the new head and publish change descriptions. Checkout, merge and strip refuse to
/// run while the working copy holds applied transactions. Server operations delegate to the remote
/// controller and then publish a VCS-changed event.
/// </summary>
[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class WorkingCopyController :IWorkingCopyController
{
    /// <summary>
    /// Every collaborator is null-checked in the constructor and, being readonly, is never replaced
    /// afterwards.
    /// </summary>
    private readonly IVCSController _vcsController;
    private readonly IRemoteServerController _serverController;

    private readonly IEditableTransactionsProvider _transactionsProvider;
    private readonly IEditableLocalChangesProvider _localChangesProvider;
    private readonly IWorkingCopyProjectDataProvider _workingCopyProjectDataProvider;

    private readonly IModelsRepository _modelsRepository;
    private readonly IRepositoryEventPublisher _eventPublisher;

    private readonly ICommitsProvider _commitsProvider;
    private readonly IEditableBranchesProvider _branchesProvider;

    public WorkingCopyController(
        IWorkingCopyProjectDataProvider workingCopyProjectDataProvider,
        IVCSController vcsController,
        IRemoteServerController serverController,
        IEditableLocalChangesProvider localChangesProvider,
        IEditableTransactionsProvider transactionsProvider,
        IModelsRepository repository,
        IRepositoryEventPublisher eventPublisher,
        ICommitsProvider commitsProvider,
        IEditableBranchesProvider branchesProvider,
        IReadOnlyList<IExternalRepositoryDataProvider> externalRepositories)
    {
        ThrowIf.Argument.IsNull(externalRepositories);
        ThrowIf.Argument.IsNull(serverController);
        ThrowIf.Argument.IsNull(branchesProvider);
        ThrowIf.Argument.IsNull(commitsProvider);
        ThrowIf.Argument.IsNull(workingCopyProjectDataProvider);
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(localChangesProvider);
        ThrowIf.Argument.IsNull(vcsController);
        ThrowIf.Argument.IsNull(transactionsProvider);
        ThrowIf.Argument.IsNull(repository);

        _workingCopyProjectDataProvider = workingCopyProjectDataProvider;

        _modelsRepository = repository;
        _eventPublisher = eventPublisher;

        _commitsProvider = commitsProvider;
        _branchesProvider = branchesProvider;

        _vcsController = vcsController;
        _serverController = serverController;

        _localChangesProvider = localChangesProvider;
        _transactionsProvider = transactionsProvider;

        // External repositories are replayed before the checkout below, so their operations lie
        // underneath this repository's own transactions; only raw operations are applied here, so
        // no transaction is added to this repository's transactions provider.
        foreach (var externalRepositoryDataProvider in externalRepositories)
        {
            ApplyTransactionsFromRepository(externalRepositoryDataProvider);
        }

        // Checking out from the empty commit gives the whole path from the root to the stored
        // head, so nothing should need unapplying; the listed transactions are applied in the
        // order the controller returns them, and the constructor publishes no events.
        var checkoutInfo = _vcsController.Checkout(CommitId.EmptyId, _workingCopyProjectDataProvider.CurrentCommitId);
        ThrowIf.Invariant.Failed(checkoutInfo.TransactionIdsToUnapply.IsEmpty(), "Checkout should not unapply any transactions");

        foreach (var transactionId in checkoutInfo.TransactionIdsToApply.Select(_transactionsProvider.GetTransaction))
        {
            transactionId.Apply(_modelsRepository);
        }

        // Built after the checkout, so it wraps a repository that already holds the committed
        // state, together with the persisted local changes list.
        RepositoryWorkingCopy = new RepositoryWorkingCopy(_transactionsProvider, _modelsRepository, _localChangesProvider.LocalChanges);
    }

    private void ApplyTransactionsFromRepository(IExternalRepositoryDataProvider externalRepositoryDataProvider)
    {
        // The explicit cast throws InvalidCastException if an external data provider does not
        // implement IWorkingCopyControllerSource.
        foreach (var transaction in ((IWorkingCopyControllerSource)externalRepositoryDataProvider.DataProvider)
                     .WorkingCopyController
                     .RepositoryWorkingCopy
                     .GetAppliedTransactions()
                     .SelectMany(t => t.Operations))
        {
            _modelsRepository.ApplyOperation(transaction);
        }
    }

    public RepositoryWorkingCopy RepositoryWorkingCopy { get; }

    public CommitId CurrentCommitId => _workingCopyProjectDataProvider.CurrentCommitId;

    public bool AttachedToServer => _serverController.AttachedToServer;

    public void SaveLocalChanges()
    {
        // Sampled before the flush so the event below still fires when the flush only empties the
        // unapplied list and adds nothing to the store.
        var prevUnappliedTransactionsCount = RepositoryWorkingCopy.UnappliedTransactionsCount;
        var result = RepositoryWorkingCopy.FlushUnsavedTransactions();
        
        // The returned flag tells whether the store gained any transactions; it is combined with
        // the earlier count to decide whether listeners hear about it.
        var newlyAddedTransactions = _localChangesProvider.TryUpdateChanges(result.LowestTransactionsCount, result.UnsavedTransactions);

        if (prevUnappliedTransactionsCount > 0 || newlyAddedTransactions)
        { 
            _eventPublisher.PublishLocalChangesListChanged();
        }
    }

    public CommitId Commit(string message)
    {
        ThrowIf.Argument.IsNull(message);
        // With no head there is no branch to extend; CommitInNewBranch is the route for a
        // project's first commit.
        if (!CanCommitToCurrentBranch())
        {
            throw new InvalidOperationException("You should create branch for first commit");
        }

        // The new commit extends whatever branch the current head belongs to.
        var branchId = _commitsProvider.GetCommit(CurrentCommitId).BranchId;

        var commitId = CommitInBranchInternal(message, branchId);

        _eventPublisher.PublishVCSChanged();
        return commitId;
    }

    public CommitId CommitInNewBranch(string message, string branchName)
    {
        ThrowIf.Argument.IsNull(branchName);
        ThrowIf.Argument.IsNull(message);

        // The branch is created first because the commit needs its id.
        var id = _branchesProvider.CreateBranch(branchName);
        var commitId = CommitInBranchInternal(message, id);

        _eventPublisher.PublishVCSChanged();
        return commitId;
    }

    public CommitId AmendCurrentCommit(string message)
    {
        ThrowIf.Argument.IsNull(message);
        if (!CanAmendCurrentCommit())
        {
            throw new InvalidOperationException("Can not amend current commit");
        }

        CommitId commitId;
        var currentCommit = _commitsProvider.GetCommit(CurrentCommitId);
        // When the current commit is first in its branch, stripping it inside AmendInternal also
        // removes that branch, so the replacement goes to a temporary branch that takes the old
        // name once the old one is gone. Example: amending the only commit of "main" creates
        // "Tmp0", commits there, the strip removes "main", then "Tmp0" is renamed "main".
        if (!IsFirstInItsBranch(currentCommit))
        {
            commitId = AmendInternal(message, currentCommit.BranchId);
            _eventPublisher.PublishVCSChanged();
            return commitId;
        }

        var branchName = _branchesProvider.GetBranch(currentCommit.BranchId).BranchName;
        var tmpBranchName = GenerateTmpBranchName();
        var id = _branchesProvider.CreateBranch(tmpBranchName);  
        commitId = AmendInternal(message, id);
        _branchesProvider.RenameBranch(id, branchName);
        _eventPublisher.PublishVCSChanged();

        return commitId;
    }
    
    public CommitId AmendCurrentCommitInNewBranch(string message, string branchName)
    {
        ThrowIf.Argument.IsNull(message);
        ThrowIf.Argument.IsNull(branchName);
        if (!CanAmendCurrentCommitInNewBranch())
        {
            throw new InvalidOperationException("Can not amend current commit");
        }

        var branchId = _branchesProvider.CreateBranch(branchName);

        var commitId = AmendInternal(message, branchId);

        _eventPublisher.PublishVCSChanged();
        return commitId;
    }

    public void Checkout(CommitId targetCommitId)
    {
        ThrowIf.Argument.IsNull(targetCommitId);
        
        CheckoutInternal(targetCommitId);

        _eventPublisher.PublishVCSChanged();
    }

    public StripResult TryStrip(CommitId strippedCommitId)
    {
        ThrowIf.Argument.IsNull(strippedCommitId);
        // The empty commit and any commit already known to the server are never stripped.
        if (strippedCommitId == CommitId.EmptyId || GetServerCommitIds().Contains(strippedCommitId))
        {
            return StripResult.NoNeedForStrip;
        }
        // Stripping the head itself is refused while the working copy holds applied transactions.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0 && strippedCommitId == _workingCopyProjectDataProvider.CurrentCommitId)
        {
            return StripResult.TransactionApplied;
        }

        // The descendants collection must accept Add; the stripped commit joins its descendants.
        // Example: stripping B in A→B→C with head C gives {B, C}, which contains the head.
        var descendants = _commitsProvider.GetAllDescendants(strippedCommitId);
        descendants.Add(strippedCommitId);
        var stripHasHeadDescendant = descendants.Contains(_workingCopyProjectDataProvider.CurrentCommitId);

        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0 && stripHasHeadDescendant)
        {
            return StripResult.TransactionApplied;
        }

        // The head is moved to the stripped commit's parent before anything is removed, so it
        // never points at a removed commit.
        if (stripHasHeadDescendant)
        {
            var commit = _commitsProvider.GetCommit(strippedCommitId);
            CheckoutInternal(commit.ParentId);
        }

        StripInternal(descendants);

        _eventPublisher.PublishVCSChanged();
        return StripResult.Success;
    }

    public bool CanMerge(CommitId commitToMergeInLocal, out TransactionsMergeFailureReason failureReason)
    {
        ThrowIf.Argument.IsNull(commitToMergeInLocal);

        return CanMergeInternal(commitToMergeInLocal, out failureReason);
    }

    public TransactionsMergeResult Merge(CommitId commitToMergeInLocal)
    {
        ThrowIf.Argument.IsNull(commitToMergeInLocal);
        // The failure reason's name becomes the exception message when the precondition fails.
        ThrowIf.Precondition.Failed(CanMergeInternal(commitToMergeInLocal, out var mergeFailureReason), mergeFailureReason.ToString());
        
        var mergeResult = _vcsController.Merge(CurrentCommitId, commitToMergeInLocal);

        //we should checkout ASAP because Merge changed commit tree and brunch heads
        CheckoutInternal(mergeResult.MergeCommitId);

        _eventPublisher.PublishVCSChanged();

        return mergeResult;
    }

    public bool CanCommitToCurrentBranch() => CurrentCommitId != CommitId.EmptyId;
    

    public bool CanAmendCurrentCommit()
    {
        // Amending needs a real head with no children that the server does not yet have; rewriting
        // it otherwise would leave children or server history pointing at the replaced commit.
        if (CurrentCommitId != CommitId.EmptyId)
        {
            if (_commitsProvider.GetDirectChildren(CurrentCommitId).IsEmpty)
            {
                return !GetServerCommitIds().Contains(CurrentCommitId);
            }
        }

        return false;
    }

    public bool CanAmendCurrentCommitInNewBranch() => CanAmendCurrentCommit() && _commitsProvider.GetCommit(CurrentCommitId).SecondParentId == null;

    public async Task PushAllAsync(CancellationToken cancellationToken)
    {
        // The event is published only after the awaited call completes; if it throws, nothing is
        // published, and because of ConfigureAwait(false) the publish may run on a thread-pool
        // thread.
        await _serverController.PushAllAsync(cancellationToken).ConfigureAwait(false);
        _eventPublisher.PublishVCSChanged();
    }

    public async Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(commitToPush);
        
        await _serverController.PushToCommitAsync(commitToPush, cancellationToken).ConfigureAwait(false);

        _eventPublisher.PublishVCSChanged();
    }

    public async Task PullAsync(CancellationToken cancellationToken)
    {
        await _serverController.PullAsync(cancellationToken).ConfigureAwait(false);

        _eventPublisher.PublishVCSChanged();
    }

    public void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration)
    {
        ThrowIf.Argument.IsNull(collaborationProjectConfiguration);
        _serverController.SetNewConfiguration(collaborationProjectConfiguration);
        _eventPublisher.PublishVCSChanged();
    }

    public void RenameBranch(BranchId id, string newName)
    {
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(newName);
        _branchesProvider.RenameBranch(id, newName);
        _eventPublisher.PublishVCSChanged();
    }

    public ICollaborationProjectConfiguration GetCurrentServerConfiguration()
    {
        // A project attached to no server reads an empty configuration (as Eldeza.ModelsRepository.DataCache.Implementation's empty VCS data holds).
        return _serverController.AttachedToServer ? _serverController.GetCurrentConfiguration() : new CollaborationProjectConfiguration(false, string.Empty, string.Empty);
    }

    /// <summary>
    /// Used by strip and amend to keep commits the server already holds out of reach.
    /// </summary>
    public ReadOnlySet<CommitId> GetServerCommitIds()
    {
        return _serverController.GetServerCommitIds();
    }

    private CommitId CommitInBranchInternal(string message, BranchId branch)
    {
        // Ejecting clears the local changes store, and the ejected transactions become the
        // commit's contents, recorded by id in their existing order.
        var unappliedTransactions = EjectLocalTransactionsAndPublishLocalChangesListChanged();

        var commitId = _vcsController.Commit(message, unappliedTransactions.Select(t => t.Id), CurrentCommitId, branch, null);

        // No checkout happens here; only the stored head moves to the new commit.
        _workingCopyProjectDataProvider.CurrentCommitId = commitId;

        return commitId;
    }
    
    private bool CanMergeInternal(CommitId commitToMergeInLocal, out TransactionsMergeFailureReason failureReason)
    {
        // The dirty check runs first, so a dirty project with no commits reports DirtyWorkingCopy
        // rather than NoCommitsInLocal.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0)
        {
            failureReason = TransactionsMergeFailureReason.DirtyWorkingCopy;
            return false;
        }

        if (CurrentCommitId == CommitId.EmptyId)
        {
            failureReason = TransactionsMergeFailureReason.NoCommitsInLocal;
            return false;
        }

        return _vcsController.CanMerge(CurrentCommitId, commitToMergeInLocal, out failureReason);
    }

    private CommitId AmendInternal(string message, BranchId branchId)
    {
        // The replacement is built from fresh copies of the current commit's transactions followed
        // by copies of the local changes, committed on the same parent and second parent; new ids
        // keep the copies alive when the old commit's transactions are removed by the strip below.
        var current = _commitsProvider.GetCommit(CurrentCommitId);

        var applyAppliedTransactions = CreateCopiesWithNewIds(current.TransactionsIds);
        var applyUnappliedTransactions = CreateCopiesWithNewIds(_localChangesProvider.LocalChanges.AsReadOnly());

        var transactions = applyAppliedTransactions.Concat(applyUnappliedTransactions);

        var commitId = _vcsController.Commit(message, transactions.Select(t => t.Id), current.ParentId, branchId, current.SecondParentId);

        // Ejection happens after the copies are made, since the local changes must still be
        // readable for copying.
        var unappliedTransactions = EjectLocalTransactionsAndPublishLocalChangesListChanged();

        if (!unappliedTransactions.IsEmpty())
        {
            var revertDescriptions = new List<ChangeDescription>();
            // Undone from last to first so each transaction is reversed before the earlier ones it
            // was applied on top of; the descriptions go out as one batch.
            for (var i = unappliedTransactions.Count - 1; i >= 0; i--)
            {
                var descriptions = unappliedTransactions[i].Unapply();
                revertDescriptions
                    .AddRange(descriptions);
            }

            _eventPublisher.PublishChanges(revertDescriptions);
            _transactionsProvider.RemoveTransactions(unappliedTransactions.Select(t => t.Id).ToHashSet());
        }

        // The checkout brings in the copied transactions, and only then is the old commit
        // stripped, so the head never references it; the amend checks guarantee it has no children
        // to strip with it.
        CheckoutInternal(commitId);
        StripInternal(ConstantSet.Create(current.Id));

        return commitId;
    }

    private void CheckoutInternal(CommitId targetCommitId)
    {
        // Because of this check, a dirty working copy makes merge, strip and amend fail partway
        // rather than silently losing applied work.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0)
        {
            throw new InvalidOperationException("Working copy has applied transactions");
        }

        // Local transactions are ejected and the local changes store cleared before moving, so
        // uncommitted changes do not survive a checkout.
        EjectLocalTransactionsAndPublishLocalChangesListChanged();

        var checkoutInfo = _vcsController.Checkout(_workingCopyProjectDataProvider.CurrentCommitId, targetCommitId);

        var toUnapply = checkoutInfo.TransactionIdsToUnapply.Select(_transactionsProvider.GetTransaction);
        var toApply = checkoutInfo.TransactionIdsToApply.Select(_transactionsProvider.GetTransaction);

        // Evaluation is lazy until ToList: all unapplies run before any apply because Union
        // enumerates its first sequence fully first, and Union drops descriptions equal to ones
        // already collected.
        var changesDescription = toUnapply
            .SelectMany(t => t.Unapply())
            .Union(toApply.SelectMany(t => t.Apply(_modelsRepository)))
            .ToList();

        // The head is stored before publishing, so listeners that read CurrentCommitId see the
        // target commit.
        _workingCopyProjectDataProvider.CurrentCommitId = targetCommitId;

        _eventPublisher.PublishChanges(changesDescription);
    }
    
    private void StripInternal(ReadOnlySet<CommitId> strippedCommitsIds)
    {
        // Commits are read before Strip runs, as their transactions and branches must be looked up
        // while the commits still exist.
        var commits = strippedCommitsIds
            .Select(commitId => _commitsProvider.GetCommit(commitId))
            .ToList();

        var transactions = commits
            .SelectMany<Commit, TransactionId>(commit => commit.TransactionsIds)
            .ToHashSet();

        // A branch is removed only when its first commit is stripped; stripping later commits
        // leaves the branch in place.
        var branches = commits
            .Where(IsFirstInItsBranch)
            .Select(commit => commit.BranchId)
            .ToHashSet();

        _vcsController.Strip(strippedCommitsIds);

        _transactionsProvider.RemoveTransactions(transactions);
        _branchesProvider.RemoveBranches(branches);
    }

    private bool IsFirstInItsBranch(Commit commit)
    {
        // A root commit counts as first in its branch; otherwise a commit is first when its parent
        // belongs to a different branch.
        if (commit.ParentId.Equals(CommitId.EmptyId))
        {
            return true;
        }

        return _commitsProvider.GetCommit(commit.ParentId).BranchId != commit.BranchId;
    }

    private IReadOnlyList<Transaction> EjectLocalTransactionsAndPublishLocalChangesListChanged()
    {
        var prevUnappliedTransactionsCount = RepositoryWorkingCopy.UnappliedTransactionsCount;
        var result = RepositoryWorkingCopy.EjectAllTransactions();

        var removedTransactions = _localChangesProvider.TryClearChanges();
     
        // Listeners are told when there were unapplied transactions or when the store actually
        // removed something.
        if (prevUnappliedTransactionsCount > 0 || removedTransactions)
        {
            _eventPublisher.PublishLocalChangesListChanged();
        }

        return result;
    }

    private Transaction CreateCopyWithNewId(Transaction transaction)
    {
        // The copy shares the original's operations and description and differs only in id;
        // registering it lets later lookups by id resolve it.
        var copy = new Transaction(transaction.Operations, new TransactionId(), transaction.Description);
        _transactionsProvider.AddTransaction(copy);
        return copy;
    }

    private IEnumerable<Transaction> CreateCopiesWithNewIds(IEnumerable<TransactionId> ids)
        => ids.Select(_transactionsProvider.GetTransaction).Select(CreateCopyWithNewId);

    private string GenerateTmpBranchName()
    {
        // Returns the first "Tmp" name with a number not yet used. Example: with branches "Tmp0"
        // and "Tmp1" present, it returns "Tmp2".
        var i = 0;
        var branches = _branchesProvider.GetAllBranches();
        while (true)
        {
            var tmpName = "Tmp" + i;
            if (branches.All(b => b.BranchName != tmpName))
            {
                break;
            }

            i++;
        }

        return "Tmp" + i;
    }
}
