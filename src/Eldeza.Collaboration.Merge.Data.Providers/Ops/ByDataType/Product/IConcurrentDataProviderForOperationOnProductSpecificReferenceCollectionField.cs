using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

/// <summary>
/// Provider of the data of an operation on one reference collection field of a product; the product's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField :
	IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField
{
}
