using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// Joint element products a profile's rules name that cannot be chosen, each with the reason.
/// </summary>
public sealed class UnavailableJointElementProducts
{
	/// <summary>
	/// The dictionary must be an initialized struct; an empty one means every named product is
	/// available.
	/// </summary>
	public UnavailableJointElementProducts(ConstantDictionary<ProductId, UnavailableJointElementProduct> productsById)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productsById.IsValid, nameof(productsById));
		ProductsById = productsById;
	}

	public ConstantDictionary<ProductId, UnavailableJointElementProduct> ProductsById { get; }
}
