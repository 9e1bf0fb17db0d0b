using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// Runs before a product instance is erased, while it is still in its product, to clean up what depends on it.
/// </summary>
internal interface IConcurrentProductInstancePreEraseHandler
{
	/// <summary>
	/// Handles <paramref name="productInstanceToErase"/> of <paramref name="sourceProduct"/> before its removal.
	/// </summary>
	void Handle(IProductInstance productInstanceToErase, IProduct sourceProduct);
}
