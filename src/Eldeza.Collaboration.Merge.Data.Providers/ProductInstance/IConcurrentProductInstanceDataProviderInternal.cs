using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;

/// <summary>
/// The contract to get data related to the product instance when it is part of a composition.
/// </summary>
internal interface IConcurrentProductInstanceDataProviderInternal : IConcurrentProductInstanceDataProvider
{
	/// <summary>
	/// Returns instance data for an instance nested in a composition, given the data of the
	/// enclosing composition.
	/// </summary>
	IProductInstanceData GetDataInternal(
		IReadOnlyProductInstance instance,
		OneOfProductInstanceCompositionsData outerComposition);
}
