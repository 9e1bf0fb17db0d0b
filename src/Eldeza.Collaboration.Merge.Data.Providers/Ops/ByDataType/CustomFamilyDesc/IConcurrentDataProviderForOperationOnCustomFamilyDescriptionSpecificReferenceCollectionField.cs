using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc;

/// <summary>
/// Provider of the data of an operation on one reference collection field of a custom family description; the custom family description's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificReferenceCollectionField :
	IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField
{
}
