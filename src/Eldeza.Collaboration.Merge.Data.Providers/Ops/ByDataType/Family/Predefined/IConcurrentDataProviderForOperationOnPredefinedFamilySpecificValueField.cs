using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

/// <summary>
/// Provider of the data of an operation on one value field of a predefined family; the predefined family's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField :
	IConcurrentDataProviderForOperationOnSpecificValueField
{
}
