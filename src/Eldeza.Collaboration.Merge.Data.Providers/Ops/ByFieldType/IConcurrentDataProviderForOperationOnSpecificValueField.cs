using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

/// <summary>
/// Provider of the data of sets of a value field, chosen by the field id it is bound to.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnSpecificValueField :
	IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>
{
}
