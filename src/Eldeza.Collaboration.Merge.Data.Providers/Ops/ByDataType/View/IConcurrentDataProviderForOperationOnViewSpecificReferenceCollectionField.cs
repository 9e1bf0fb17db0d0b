using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View;

/// <summary>
/// Provider of the data of an operation on one reference collection field of a product view; the product view's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField :
	IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField
{
}
