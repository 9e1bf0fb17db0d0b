namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///  Defines the type of family owner.
/// </summary>
public enum FamilyOwnerKind
{
	/// <summary>
	/// No owner.
	///</summary>
	None = 0,

	/// <summary>
	/// Family belongs to product.
	///</summary>
	Product = 1,

	/// <summary>
	/// Family belongs to product instance.
	///</summary>
	ProductInstance = 2,

	/// <summary>
	/// Family belongs to view.
	///</summary>
	View = 3
}
