using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom;

/// <summary>
/// Provider of the data of an operation on one value field of a custom family; the custom family's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField :
	IConcurrentDataProviderForOperationOnSpecificValueField
{
}
