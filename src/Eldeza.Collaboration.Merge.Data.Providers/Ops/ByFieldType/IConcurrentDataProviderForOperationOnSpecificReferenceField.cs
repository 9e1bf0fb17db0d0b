using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

/// <summary>
/// Provider of the data of settings of a reference field, chosen by the field id it is bound to.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnSpecificReferenceField :
	IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation, SetReferenceIdOperationData, DataReferenceFieldId>
{
}
