/*
 * Answers the provider's read calls from the working copy's current repository state, which is
 * fetched through WorkingCopy on every access and never stored. Most object reads go through
 * GetObject, which finds the model by the id's ModelId and then the object by its Id, and pass the
 * rest of the work to that object state. Undo and redo counts, commits, branches and server facts
 * are passed through to the working copy, its controller and the commit and branch providers. The
 * one piece of state held here is the key-to-object cache. Callers read it with
 * TryGetReferenceIdFromCache and fill it with PutReferenceIdToCache, and the write side clears it.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// Reads of the model state and of version control.
    /// </summary>
    internal sealed partial class RepositoryDataProvider
    {
        /// <summary>
        /// Objects looked up by a key of their owner's collection; dropped when a collection changes and when a
        /// transaction ends or is undone, since writes change what a key finds. Read connections on several threads
        /// share it.
        /// </summary>
        private readonly ConcurrentDictionary<(RepositoryObjectId, DataReferenceCollectionFieldId, object?), RepositoryObjectId> _referenceIdsCache = new();

        /// <summary>
        /// Taken from the working copy on each access rather than kept in a field, so every read
        /// follows whatever state the working copy holds at that moment.
        /// </summary>
        private IRepositoryState State => WorkingCopy.RepositoryState;

        public bool CanUndo => WorkingCopy.CanUndo;

        public bool CanRedo => WorkingCopy.CanRedo;

        /// <summary>
        /// Applied transactions are the ones Undo can take back, so their count is the undo depth.
        /// Unapplied ones are the redo depth.
        /// </summary>
        public int UndoStackCount => WorkingCopy.AppliedTransactionsCount;

        public int RedoStackCount => WorkingCopy.UnappliedTransactionsCount;

        public CommitId GetCurrentCommitId() => WorkingCopyController.CurrentCommitId;

        public bool CanMerge(CommitId commitId, out TransactionsMergeFailureReason failureReason) =>
            WorkingCopyController.CanMerge(commitId, out failureReason);

        /// <summary>
        /// TakeLast keeps the working copy's order and returns the last count items. A count above
        /// the stack size returns all of them, and zero or a negative count returns an empty list.
        /// </summary>
        public ReadOnlyList<Transaction> GetLastTransactions(int count) => WorkingCopy.GetAppliedTransactions().TakeLast(count).ToList();

        public IEnumerable<RepositoryObjectId> GetModelsIds() => State.GetModelRootsIds();

        /// <summary>
        /// Uses TryGetModel, so an unknown id gives false instead of going through GetModel.
        /// </summary>
        public bool IsModel(ModelId modelId) => State.TryGetModel(modelId, out _);

        /// <summary>
        /// The model state knows only the root's object id, so it is paired with the model id here
        /// to form a repository-wide id.
        /// </summary>
        public RepositoryObjectId GetRootModelId(ModelId modelId) => new(modelId, State.GetModel(modelId).GetRootObject());

        /// <summary>
        /// Short-circuits: an unknown model gives false before any object is looked at. Otherwise
        /// the instance exists only if its data object's Id is in that model.
        /// </summary>
        public bool IsObject(InstanceId instanceId) =>
            State.TryGetModel(instanceId.DataObjectId.ModelId, out var model) && model.TryGetObject(instanceId.DataObjectId.Id, out _);

        public DataTypeId GetDataTypeId(InstanceId instanceId) => GetObject(instanceId.DataObjectId).DataTypeId;

        /// <summary>
        /// The model is looked up at call time, but the filter over its objects runs only when the
        /// sequence is enumerated, so it sees the objects present at that later point.
        /// </summary>
        public IEnumerable<RepositoryObjectId> GetObjectsIdsOfDataTypes(ModelId modelId, ConstantSet<DataTypeId> dataTypeIds) =>
            State.GetModel(modelId).GetObjects().Where(state => dataTypeIds.Contains(state.DataTypeId)).Select(state => state.Id);

        public TValue GetValue<TValue>(RepositoryObjectId objectId, DataValueFieldId fieldId) => GetObject(objectId).GetValue<TValue>(fieldId);

        public RepositoryObjectId? GetReferenceId(RepositoryObjectId objectId, DataReferenceFieldId fieldId) =>
            GetObject(objectId).GetReferenceId(fieldId);

        public ReadOnlySet<RepositoryObjectId> GetReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) =>
            GetObject(objectId).GetReferenceIds(fieldId);

        public bool ContainsInReferencesIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId itemId) =>
            GetObject(objectId).ContainsInReferencesIds(fieldId, itemId);

        public int GetReferencesCount(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) =>
            GetObject(objectId).GetReferencesCount(fieldId);

        public IEnumerable<RepositoryObjectId> GetReferenceIdsFromDictionary(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId) =>
            GetObject(objectId).GetDictionaryReferenceValues(fieldId);

        public ReadOnlyDictionary<TKey, RepositoryObjectId> GetReferenceDictionaryIds<TKey>(RepositoryObjectId objectId,
            DataReferenceDictionaryFieldId fieldId) => GetObject(objectId).GetDictionaryReferences<TKey>(fieldId);

        public bool TryGetDictionaryReferenceId<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key,
            out RepositoryObjectId referencedId) => GetObject(objectId).TryGetDictionaryReference(fieldId, key, out referencedId);

        public int GetReferenceDictionaryIdsCount(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId) =>
            GetObject(objectId).GetReferenceDictionaryIdsCount(fieldId);

        public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId) =>
            GetObject(objectId).GetBackwardReferences(fieldId);

        public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceFieldId fieldId) =>
            GetObject(objectId).GetBackwardReferences(fieldId);

        /// <summary>
        /// The key is boxed into the tuple's object slot, so matches rely on the key's own Equals
        /// and GetHashCode. On a miss, including right after a write cleared the cache, it returns
        /// false and referencedId holds its default.
        /// </summary>
        public bool TryGetReferenceIdFromCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key,
            out RepositoryObjectId referencedId) => _referenceIdsCache.TryGetValue((objectId, fieldId, key), out referencedId!);

        /// <summary>
        /// Overwrites any id stored for the same owner, field and key. The id is stored as given,
        /// and nothing here checks it against the collection.
        /// </summary>
        public void PutReferenceIdToCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key,
            RepositoryObjectId referencedId) => _referenceIdsCache[(objectId, fieldId, key)] = referencedId;

        public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues(RepositoryObjectId objectId) =>
            GetObject(objectId).GetInstanceValues();

        public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields(RepositoryObjectId objectId) => GetObject(objectId).GetOpenedFields();

        /// <summary>
        /// Instance values are held by the object at the top of the field's family, so the lookup
        /// starts from FamilyId.TopObjectId, as IsInstanceValueOpened's does.
        /// </summary>
        public bool TryGetCurrentContextInstanceValue<TValue>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out TValue value) =>
            GetObject(fieldId.FamilyId.TopObjectId).TryGetOverrideValue(fieldId, out value);

        public bool IsInstanceValueOpened(InstanceFieldId fieldId) => GetObject(fieldId.FamilyId.TopObjectId).IsOverrideFieldOpened(fieldId);

        /// <summary>
        /// For every object of the model, yields each instance value whose field can be read as
        /// TValue, paired with its field id. Fields of other value types are skipped. Nothing runs
        /// until the result is enumerated.
        /// </summary>
        public IEnumerable<FieldValue<TValue>> GetFieldsOfType<TValue>(ModelId modelId) =>
            from state in State.GetModel(modelId).GetObjects()
            from pair in state.GetInstanceValues().AsEnumerable()
            where pair.Value is IReadableDataField<TValue>
            select new FieldValue<TValue>(pair.Key, (IReadableDataField<TValue>)pair.Value);

        /// <summary>
        /// No stored field is read: a new field is created from TValue's type definition, and its
        /// initial value is returned as the default.
        /// </summary>
        public TValue GetFieldDefaultValue<TValue>() => (TValue)TypeDefinitionSchema.GetTypeDefinition(typeof(TValue)).CreateField().GetValue()!;

        public ConstantList<Commit> GetCommits() => _commitsProvider.GetCommits();

        public Commit GetCommit(CommitId commitId) => _commitsProvider.GetCommit(commitId);

        /// <summary>
        /// ToConstantList turns the provider's sequence of branches into the constant list the
        /// interface returns.
        /// </summary>
        public ConstantList<Branch> GetBranches() => _branchesProvider.GetAllBranches().ToConstantList();

        public Branch GetBranch(BranchId branchId) => _branchesProvider.GetBranch(branchId);

        /// <summary>
        /// Reports every applied transaction as a local uncommitted change, the same set that
        /// UndoStackCount counts.
        /// </summary>
        public ConstantList<Transaction> LocalUncommittedChanges() => WorkingCopy.GetAppliedTransactions().ToConstantList();

        public ReadOnlySet<CommitId> GetServerCommitIds() => WorkingCopyController.GetServerCommitIds();

        public bool CanCommitToCurrentBranch() => WorkingCopyController.CanCommitToCurrentBranch();

        public bool CanAmendCurrentCommit() => WorkingCopyController.CanAmendCurrentCommit();

        public bool CanAmendCurrentCommitInNewBranch() => WorkingCopyController.CanAmendCurrentCommitInNewBranch();

        public bool IsAttachedToServer() => WorkingCopyController.AttachedToServer;

        public ICollaborationProjectConfiguration GetCurrentServerConfiguration() => WorkingCopyController.GetCurrentServerConfiguration();

        /// <summary>
        /// Shared lookup behind nearly every read: the model by ModelId first, then the object by
        /// its Id inside that model.
        /// </summary>
        private IObjectState GetObject(RepositoryObjectId objectId) => State.GetModel(objectId.ModelId).GetObject(objectId.Id);
    }
}
