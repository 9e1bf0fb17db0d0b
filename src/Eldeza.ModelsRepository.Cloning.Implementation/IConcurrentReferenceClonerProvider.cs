using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Gives the reference cloner a reference field names, or the cloner that copies nothing.
/// </summary>
internal interface IConcurrentReferenceClonerProvider
{
    IConcurrentDataPropertyReferenceCloner GetReferenceCloner(IDataReferenceFieldDescriptor dataFieldDescriptor);

    IConcurrentDataPropertyReferenceCloner GetReferenceCollectionCloner(IDataReferenceCollectionFieldDescriptor dataFieldDescriptor);

    IConcurrentDataPropertyReferenceCloner GetReferenceDictionaryCloner(IDataReferenceDictionaryFieldDescriptor dataFieldDescriptor);
}
