using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache; 

/// <summary>
/// Event arguments for event where there is a signal to select the product in the tree.
/// </summary>
public sealed class ProductSelectionInTreeRequestedEventArgs : EventArgs {
	/// <summary>
	/// Carries only the product ID; the handler resolves which tree node that is.
	/// </summary>
	public ProductSelectionInTreeRequestedEventArgs(ProductId productId) {
		ProductId = productId;
	}

	/// <summary>
	/// Gets the ID of product to take to the tree
	/// </summary>
	public ProductId ProductId { get; }
}
