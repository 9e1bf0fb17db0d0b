/*
 * Groups the products available for each joint element type into a read-only dictionary. A
 * default-initialized dictionary is rejected at construction.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Data;

public sealed class JointElementsProductsCatalog
{
	public JointElementsProductsCatalog(
		ConstantDictionary<SelectionProfileJointElementType, ConstantList<JointElementProductInfo>> productsByEquipmentType)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productsByEquipmentType.IsValid, nameof(productsByEquipmentType));
		
		ProductsByEquipmentType = productsByEquipmentType;
	}


	/// <summary>
	/// A type without a key has no entry here, not an empty list.
	/// </summary>
	public ConstantDictionary<SelectionProfileJointElementType, ConstantList<JointElementProductInfo>> ProductsByEquipmentType { get; }
}
