using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Write access to the transient (not stored) model of a connection.
/// </summary>
public interface ITransientModelWriteAccess
{
    void SetInstanceValue<TValue>(InstanceFieldId fieldId, TValue value);

    void ClearInstanceValue(InstanceFieldId fieldId);

    void MakeAutoUnlockable(InstanceFieldId fieldId);

    void AddReferenceIdToCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

    /// <summary>
    /// Tells whether the collection held the id.
    /// </summary>
    bool RemoveReferenceIdFromCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

    void ClearReferenceCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId);
}
