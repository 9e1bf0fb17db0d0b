using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

/// <summary>
/// Provider of the data of additions to and removals from a reference collection field, chosen by the field id it is bound to.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField :
	IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId>,
	IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId>
{
}
