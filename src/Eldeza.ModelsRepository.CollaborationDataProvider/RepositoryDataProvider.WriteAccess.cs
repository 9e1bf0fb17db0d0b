/*
 * Turns each write call into an operation object and applies it to the working copy, so the change
 * is part of the open transaction as soon as the call returns. Commit, undo and redo run inside
 * RunOrCorrupt. When they succeed, they save local changes through the controller and then publish
 * the change descriptions. Rollback also runs inside RunOrCorrupt but neither saves nor publishes.
 * Writes to reference collections, rollback, undo, redo and Cleanup empty the key cache that the
 * read side fills. Commits, amends, checkout, strip, merge, branch renames and server exchange go
 * straight to the working copy controller.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// Writes: each change is an operation applied to the working copy at once and kept until the transaction commits
    /// or rolls back; committed transactions are saved with the project and their changes published.
    /// </summary>
    internal sealed partial class RepositoryDataProvider
    {
        public Guid NewGuid() => _guidCreator.NewGuid();

        /// <summary>
        /// Draws a fresh id from the GUID creator, then lets the overload below apply the creation
        /// operation.
        /// </summary>
        public ModelId CreateModel()
        {
            var modelId = new ModelId(NewGuid());
            CreateModel(modelId);
            return modelId;
        }

        public void CreateModel(ModelId modelId) => WorkingCopy.ApplyOperation(new NewModelOperation(modelId));

        /// <summary>
        /// Only the Id part of rootObjectId is kept and rebound to modelId. For example, a root
        /// given as (M2, X) for model M1 is set as (M1, X).
        /// </summary>
        public void SetRootModelObjectId(ModelId modelId, RepositoryObjectId rootObjectId) =>
            WorkingCopy.ApplyOperation(new SetRootObjectInModelOperation(new RepositoryObjectId(modelId, rootObjectId.Id)));

        public RepositoryObjectId NewInstance(ModelId modelId, DataTypeId dataTypeId, RepositoryObjectId? sourceId)
        {
            // With a sourceId, its object Id is reused under the target model; without one, a new
            // GUID is drawn. For example, sourceId (M1, X) created in model M2 gives (M2, X).
            var objectId = new RepositoryObjectId(modelId, sourceId?.Id ?? new ModelObjectId(NewGuid()));
            WorkingCopy.ApplyOperation(new NewInstanceOperation(objectId, dataTypeId));
            return objectId;
        }

        public void SetValue<TValue>(RepositoryObjectId objectId, DataValueFieldId fieldId, TValue value) =>
            WorkingCopy.ApplyOperation(new SetValueOperation<TValue>(objectId, fieldId, value));

        public void SetReferenceId(RepositoryObjectId objectId, DataReferenceFieldId fieldId, RepositoryObjectId? referencedId) =>
            WorkingCopy.ApplyOperation(new SetReferenceIdOperation(objectId, fieldId, referencedId!));

        public void AddReferenceIdToCollectionField(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            WorkingCopy.ApplyOperation(new AddReferenceIdToCollectionOperation(objectId, fieldId, referencedId));
            // Cleared after the operation is applied, and every entry goes, not only those of this
            // owner and field.
            _referenceIdsCache.Clear();
        }

        public void RemoveReferenceIdFromCollectionField(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId,
            RepositoryObjectId referencedId)
        {
            WorkingCopy.ApplyOperation(new RemoveReferenceIdFromCollectionOperation(objectId, fieldId, referencedId));
            _referenceIdsCache.Clear();
        }

        public void SetReferenceIdToDictionaryField<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key,
            RepositoryObjectId referencedId) =>
            WorkingCopy.ApplyOperation(new SetReferenceIdToDictionaryOperation<TKey>(objectId, fieldId, key, referencedId));

        public void RemoveReferenceIdFromDictionaryField<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key) =>
            WorkingCopy.ApplyOperation(new RemoveReferenceIdFromDictionaryOperation<TKey>(objectId, fieldId, key));

        public void SetInstanceValue<TValue>(InstanceFieldId fieldId, TValue value) =>
            WorkingCopy.ApplyOperation(new SetInstanceValueOperation<TValue>(fieldId, value));

        public void ClearInstanceValue(InstanceFieldId fieldId) => WorkingCopy.ApplyOperation(new ClearInstanceValueOperation(fieldId));

        public void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpen) =>
            WorkingCopy.ApplyOperation(new SetInstanceValueOpenedOperation(fieldId, isOpen));

        /// <summary>
        /// Order matters: the working copy commits and returns its changes, the controller saves,
        /// and only then are subscribers told. A throw at any step skips publishing and marks the
        /// provider corrupted.
        /// </summary>
        public void CommitTransaction(TransactionInfo transactionInfo) => RunOrCorrupt(() =>
        {
            var changes = WorkingCopy.CommitTransaction(transactionInfo);
            WorkingCopyController.SaveLocalChanges();
            _eventPublisher.PublishChanges(changes.ToList());
        });

        /// <summary>
        /// Neither saves nor publishes anything. The cache is cleared only if the rollback itself
        /// returned without throwing.
        /// </summary>
        public void Rollback() => RunOrCorrupt(() =>
        {
            WorkingCopy.RollbackUncommittedOperations();
            _referenceIdsCache.Clear();
        });

        /// <summary>
        /// Drops the objects cached by key during the transaction, since its writes may have changed them.
        /// </summary>
        public void Cleanup() => _referenceIdsCache.Clear();

        /// <summary>
        /// The undone transaction's change descriptions are saved and published as a commit's are,
        /// and a failure marks the provider corrupted. Redo works the same way in the other
        /// direction.
        /// </summary>
        public void Undo() => RunOrCorrupt(() => PublishSaved(WorkingCopy.UndoTransaction()));

        public void Redo() => RunOrCorrupt(() => PublishSaved(WorkingCopy.RedoTransaction()));

        /// <summary>
        /// The version-control calls from here on go straight to the controller, without
        /// RunOrCorrupt and without clearing the cache.
        /// </summary>
        public CommitId CreateCommit(string message) => WorkingCopyController.Commit(message);

        public CommitId CreateCommitInNewBranch(string message, string branchName) => WorkingCopyController.CommitInNewBranch(message, branchName);

        public CommitId AmendCurrentCommit(string message) => WorkingCopyController.AmendCurrentCommit(message);

        public CommitId AmendCurrentCommitInNewBranch(string message, string branchName) =>
            WorkingCopyController.AmendCurrentCommitInNewBranch(message, branchName);

        public void Checkout(CommitId commitId) => WorkingCopyController.Checkout(commitId);

        public StripResult TryStrip(CommitId commitId) => WorkingCopyController.TryStrip(commitId);

        public TransactionsMergeResult Merge(CommitId commitId) => WorkingCopyController.Merge(commitId);

        public void SetNewServerConfiguration(ICollaborationProjectConfiguration configuration) =>
            WorkingCopyController.SetNewServerConfiguration(configuration);

        public void RenameBranch(BranchId id, string newName) => WorkingCopyController.RenameBranch(id, newName);

        public Task PullAsync(CancellationToken cancellationToken) => WorkingCopyController.PullAsync(cancellationToken);

        public Task PushAllAsync(CancellationToken cancellationToken) => WorkingCopyController.PushAllAsync(cancellationToken);

        public Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken) =>
            WorkingCopyController.PushToCommitAsync(commitToPush, cancellationToken);

        /// <summary>
        /// The cache is cleared before saving and publishing, so entries resolved against the state
        /// before undo or redo are gone by the time subscribers react.
        /// </summary>
        private void PublishSaved(IReadOnlyList<ChangeDescription> changes)
        {
            _referenceIdsCache.Clear();
            WorkingCopyController.SaveLocalChanges();
            _eventPublisher.PublishChanges(changes.ToList());
        }

        /// <summary>
        /// A failure here leaves the model between states, so the provider is marked corrupted before it propagates.
        /// </summary>
        private void RunOrCorrupt(Action action)
        {
            // The bare catch turns any exception into corruption, and the bare throw rethrows it
            // with its original stack trace.
            try
            {
                action();
            }
            catch
            {
                _isCorrupted = true;
                throw;
            }
        }
    }
}
