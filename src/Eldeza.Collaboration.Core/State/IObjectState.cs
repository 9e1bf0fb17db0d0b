/*
 * Gives a read-only view of one repository object: its id and data type, its overridable instance
 * fields with their opened flags, and its plain values. It also covers its reference fields of
 * three kinds: single, collection and dictionary. Backward references, meaning objects that point
 * at this one, can be read for single and collection fields. PutReferenceIdToCache is the one
 * member that stores anything: a reference id cached per owner collection field and key.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// One object's values and references, read only.
    /// </summary>
    public interface IObjectState
    {
        RepositoryObjectId Id { get; }

        DataTypeId DataTypeId { get; }

        ReadOnlyDictionary<InstanceFieldId, IDataField> GetInstanceValues();

        ReadOnlySet<InstanceFieldId> GetOpenedFields();

        /// <summary>
        /// Returns false when the field holds no override value; value is then not to be used.
        /// </summary>
        bool TryGetOverrideValue<T>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out T value);

        bool IsOverrideFieldOpened(InstanceFieldId fieldId);

        T GetValue<T>(DataValueFieldId fieldName);

        RepositoryObjectId GetReferenceId(DataReferenceFieldId fieldId);

        ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceCollectionFieldId fieldId);

        ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceFieldId fieldId);

        ReadOnlyDictionary<TKey, RepositoryObjectId> GetDictionaryReferences<TKey>(DataReferenceDictionaryFieldId field);

        IEnumerable<RepositoryObjectId> GetDictionaryReferenceValues(DataReferenceDictionaryFieldId field);

        bool TryGetDictionaryReference<TKey>(DataReferenceDictionaryFieldId field, TKey key, out RepositoryObjectId value);

        int GetReferenceDictionaryIdsCount(DataReferenceDictionaryFieldId field);

        /// <summary>
        /// Reads back what PutReferenceIdToCache stored for the same owner collection field and
        /// key.
        /// </summary>
        bool TryGetReferenceIdFromCache<TKey>(DataReferenceCollectionFieldId ownerField, TKey key, out RepositoryObjectId result);

        void PutReferenceIdToCache<TKey>(DataReferenceCollectionFieldId ownerField, TKey key, RepositoryObjectId value);

        ReadOnlySet<RepositoryObjectId> GetReferenceIds(DataReferenceCollectionFieldId fieldId);

        int GetReferencesCount(DataReferenceCollectionFieldId ownerField);

        bool ContainsInReferencesIds(DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId);
    }
}
