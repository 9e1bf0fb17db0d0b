/*
 * Sets or removes a reference id under a key in a dictionary reference field whose keys are TKey.
 * The key arrives as an object and is cast to TKey before the write access is called.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;

internal sealed class ReferenceIdToDictionarySetter<TKey> : IReferenceIdToDictionarySetter
{
    public Type KeyType => typeof(TKey);

    public void Set(IDataProviderWriteAccess writeAccess, RepositoryObjectId id,
        DataReferenceDictionaryFieldId fieldId, object key, RepositoryObjectId referencedId)
    {
        Guard.ThrowIf.Argument.IsNull(referencedId);
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        // The key must be a TKey at runtime. Anything else, including a boxed value of another
        // numeric type, throws InvalidCastException before any write.
        writeAccess.SetReferenceIdToDictionaryField(id, fieldId, (TKey) key, referencedId);
    }

    public void Remove(IDataProviderWriteAccess writeAccess, RepositoryObjectId id,
        DataReferenceDictionaryFieldId fieldId, object key)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        // Removal takes no referenced id, so the owner id, field and key alone select the entry to
        // drop.
        writeAccess.RemoveReferenceIdFromDictionaryField(id, fieldId, (TKey) key);
    }
}
