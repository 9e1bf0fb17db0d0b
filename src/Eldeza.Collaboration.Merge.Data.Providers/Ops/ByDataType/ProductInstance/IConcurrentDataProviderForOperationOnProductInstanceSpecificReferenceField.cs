using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance;

/// <summary>
/// Provider of the data of an operation on one reference field of a product instance; the product instance's operations
/// provider takes all of them.
/// </summary>
internal interface IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField :
	IConcurrentDataProviderForOperationOnSpecificReferenceField
{
}
