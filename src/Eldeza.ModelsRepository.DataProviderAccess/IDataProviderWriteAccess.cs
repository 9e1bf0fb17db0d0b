using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Write access to the repository's data provider: changes, undo/redo and version control.
/// </summary>
public interface IDataProviderWriteAccess
{
    /// <summary>
    /// Gives a new identifier for an object created in this access.
    /// </summary>
    Guid NewGuid();

    void Undo();

    void SetValue<TValue>(RepositoryObjectId objectId, DataValueFieldId fieldId, TValue value);

    void SetReferenceId(RepositoryObjectId objectId, DataReferenceFieldId fieldId, RepositoryObjectId? referencedId);

    void AddReferenceIdToCollectionField(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

    void RemoveReferenceIdFromCollectionField(RepositoryObjectId objectId, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

    void SetReferenceIdToDictionaryField<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId);

    void RemoveReferenceIdFromDictionaryField<TKey>(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, TKey key);

    void SetInstanceValue<TValue>(InstanceFieldId fieldId, TValue value);

    void ClearInstanceValue(InstanceFieldId fieldId);

    /// <summary>
    /// Opens or closes the instance field's value to changes.
    /// </summary>
    void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpen);

    void Redo();

    /// <summary>
    /// Drops the changes made in this access.
    /// </summary>
    void Rollback();

    /// <summary>
    /// Releases what the access holds once the transaction's work is finished.
    /// </summary>
    void Cleanup();

    CommitId CreateCommit(string message);

    CommitId CreateCommitInNewBranch(string message, string branchName);

    CommitId AmendCurrentCommit(string message);

    CommitId AmendCurrentCommitInNewBranch(string message, string branchName);

    void Checkout(CommitId commitId);

    /// <summary>
    /// Strips the working copy back to the given commit; the result tells why it did not.
    /// </summary>
    StripResult TryStrip(CommitId commitId);

    /// <summary>
    /// Merges the given commit into the current one and checks the merge commit out.
    /// </summary>
    TransactionsMergeResult Merge(CommitId commitId);

    void SetNewServerConfiguration(ICollaborationProjectConfiguration configuration);

    void RenameBranch(BranchId id, string newName);

    Task PullAsync(CancellationToken cancellationToken);

    Task PushAllAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Pushes the commits up to the given one only.
    /// </summary>
    Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);

    /// <summary>
    /// Ends the transaction: its changes become one undoable step and are published.
    /// </summary>
    void CommitTransaction(TransactionInfo transactionInfo);

    /// <summary>
    /// Creates a new model and returns its id.
    /// </summary>
    ModelId CreateModel();

    void CreateModel(ModelId modelId);

    void SetRootModelObjectId(ModelId modelId, RepositoryObjectId rootObjectId);

    /// <summary>
    /// Creates an object of the data type in the model: under the given source object's id when there is one, else
    /// under a new id.
    /// </summary>
    RepositoryObjectId NewInstance(ModelId modelId, DataTypeId dataTypeId, RepositoryObjectId? sourceId);
}
