using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;

/// <summary>
/// Sets or removes a reference under a key of a reference dictionary field, the key given untyped.
/// </summary>
internal interface IReferenceIdToDictionarySetter
{
    void Set(IDataProviderWriteAccess writeAccess, RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, object key, RepositoryObjectId referencedId);

    void Remove(IDataProviderWriteAccess writeAccess, RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, object key);
}
