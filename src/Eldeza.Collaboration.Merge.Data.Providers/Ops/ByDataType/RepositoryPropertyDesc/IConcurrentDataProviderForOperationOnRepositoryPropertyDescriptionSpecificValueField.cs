using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

/// <summary>
/// Provider of the data of an operation on one value field of a property description; the property description's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField :
	IConcurrentDataProviderForOperationOnSpecificValueField
{
}
