/*
 * Value key pairing a product instance id with a view id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache; 

public readonly partial struct ProductInstanceWithViewId : IEquatable<ProductInstanceWithViewId> {
	private readonly ProductInstanceId _productInstanceId;
	private readonly ViewId _viewId;

	public ProductInstanceWithViewId(ProductInstanceId productInstanceId, ViewId viewId) {
		_productInstanceId = productInstanceId;
		_viewId = viewId;
	}

	/// <summary>
	/// Only another ProductInstanceWithViewId can be equal; the comparison goes to the IEquatable
	/// overload.
	/// </summary>
	public override bool Equals(object? obj) => obj is ProductInstanceWithViewId itemWithId && Equals(itemWithId);

	public override int GetHashCode() => HashCode.Combine(_productInstanceId, _viewId);
}
