using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Read access to the repository's data provider.
/// </summary>
public interface IDataProviderReadAccess
{
    /// <summary>
    /// Whether there is a transaction to undo.
    /// </summary>
    bool CanUndo { get; }

    /// <summary>
    /// Whether there is an undone transaction to redo.
    /// </summary>
    bool CanRedo { get; }

    /// <summary>
    /// How many transactions can be undone.
    /// </summary>
    int UndoStackCount { get; }

    CommitId GetCurrentCommitId();

    /// <summary>
    /// Whether the given commit can be merged into the current one; if not, why.
    /// </summary>
    bool CanMerge(CommitId commitId, out TransactionsMergeFailureReason failureReason);

    /// <summary>
    /// The given number of transactions applied last, in order of application.
    /// </summary>
    ReadOnlyList<Transaction> GetLastTransactions(int count);

    /// <summary>
    /// How many undone transactions can be redone.
    /// </summary>
    int RedoStackCount { get; }

    /// <summary>
    /// Ids of the models' root objects.
    /// </summary>
    IEnumerable<RepositoryObjectId> GetModelsIds();

    bool IsModel(ModelId modelId);

    RepositoryObjectId GetRootModelId(ModelId modelId);

    bool IsObject(InstanceId instanceId);

    DataTypeId GetDataTypeId(InstanceId instanceId);

    /// <summary>
    /// Ids of the model's objects of the given data types.
    /// </summary>
    IEnumerable<RepositoryObjectId> GetObjectsIdsOfDataTypes(ModelId modelId, ConstantSet<DataTypeId> dataTypeIds);

    TValue GetValue<TValue>(RepositoryObjectId objectId, DataValueFieldId fieldId);

    RepositoryObjectId? GetReferenceId(RepositoryObjectId objectId, DataReferenceFieldId fieldId);

    ReadOnlySet<RepositoryObjectId> GetReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId);

    bool ContainsInReferencesIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId itemId);

    int GetReferencesCount(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId);

    IEnumerable<RepositoryObjectId> GetReferenceIdsFromDictionary(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId);

    ReadOnlyDictionary<TKey, RepositoryObjectId> GetReferenceDictionaryIds<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId);

    bool TryGetDictionaryReferenceId<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key, out RepositoryObjectId referencedId);

    int GetReferenceDictionaryIdsCount(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId);

    /// <summary>
    /// Ids of the objects whose collection field holds the given object.
    /// </summary>
    ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId);

    /// <summary>
    /// Ids of the objects whose reference field points at the given object.
    /// </summary>
    ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId objectId, DataReferenceFieldId fieldId);

    bool TryGetReferenceIdFromCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key, out RepositoryObjectId referencedId);

    void PutReferenceIdToCache<TKey>(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, TKey key, RepositoryObjectId referencedId);

    /// <summary>
    /// Instance values the object holds for its own context.
    /// </summary>
    ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues(RepositoryObjectId objectId);

    ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields(RepositoryObjectId objectId);

    bool TryGetCurrentContextInstanceValue<TValue>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out TValue value);

    bool IsInstanceValueOpened(InstanceFieldId fieldId);

    /// <summary>
    /// The model's instance values of the given type.
    /// </summary>
    IEnumerable<FieldValue<TValue>> GetFieldsOfType<TValue>(ModelId modelId);

    /// <summary>
    /// The value a new field of the given type holds.
    /// </summary>
    TValue GetFieldDefaultValue<TValue>();

    ConstantList<Commit> GetCommits();

    Commit GetCommit(CommitId commitId);

    ConstantList<Branch> GetBranches();

    Branch GetBranch(BranchId branchId);

    /// <summary>
    /// Transactions made since the current commit.
    /// </summary>
    ConstantList<Transaction> LocalUncommittedChanges();

    ReadOnlySet<CommitId> GetServerCommitIds();

    bool CanCommitToCurrentBranch();

    bool CanAmendCurrentCommit();

    bool CanAmendCurrentCommitInNewBranch();

    bool IsAttachedToServer();

    ICollaborationProjectConfiguration GetCurrentServerConfiguration();
}
