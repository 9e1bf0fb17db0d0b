using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.EquipmentTypes;

/// <summary>
/// Gives the equipment types of the joint elements a type of selection profile selects. Written from
/// Eldeza.JointElementsSelectionProfile.CommandHandlers's profiles handler and Eldeza.JointElementsSelectionProfile's import companion products provider.
/// </summary>
public interface IConcurrentJointElementsEquipmentTypesProvider
{
    /// <summary>
    /// Gets the equipment types of the profile type's joint elements, in order.
    /// </summary>
    /// <param name="profileType">The profile type.</param>
    /// <param name="equipmentTypes">The equipment types, when the profile type has a source.</param>
    /// <returns>True when a source gives the profile type's equipment types.</returns>
    bool TryGetEquipmentTypes(JointElementsProfileType profileType, out ConstantList<SelectionProfileJointElementType> equipmentTypes);
}
