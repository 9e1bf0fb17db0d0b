using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public readonly partial struct ProductInstanceWithViewId {
	/// <summary>
	/// Equal when both the instance and the view are equal.
	/// </summary>
	public bool Equals(ProductInstanceWithViewId other) => _productInstanceId.Equals(other._productInstanceId) && _viewId.Equals(other._viewId);
}
