using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Read access to the transient (not stored) model of a connection.
/// </summary>
public interface ITransientModelReadAccess
{
    bool TryGetCurrentContextInstanceValue<TValue>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out TValue value);

    /// <summary>
    /// Whether the instance field is opened to changes on its own once it is written.
    /// </summary>
    bool IsAutoUnlockable(InstanceFieldId fieldId);

    ReadOnlySet<RepositoryObjectId> GetReferenceIds(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId);

    bool ContainsInReferencesIds(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId itemId);

    int GetReferencesCount(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId);
}
