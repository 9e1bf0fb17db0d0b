namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// Why a joint element product named by a rule cannot be chosen.
/// </summary>
public enum JointElementProductUnavailabilityReason
{
	/// <summary>
	/// No product has the id.
	/// </summary>
	NotFound,

	/// <summary>
	/// The product has been deleted.
	/// </summary>
	Deleted,

	/// <summary>
	/// The product is not a joint element.
	/// </summary>
	IsNotJointElement,

	/// <summary>
	/// The product belongs to several joint element types.
	/// </summary>
	HasSeveralEquipmentTypes,
}
