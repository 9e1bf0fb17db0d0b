using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.EquipmentTypes;

/// <summary>
/// Gives, for one type of joint elements selection profile, the equipment types of the joint elements
/// its rules select, in their order. Written from Eldeza.Ventilation's ventilation source and its call logger.
/// </summary>
public interface IJointElementsEquipmentTypesSource
{
    /// <summary>
    /// The profile type the equipment types are for.
    /// </summary>
    JointElementsProfileType ProfileType { get; }

    /// <summary>
    /// The equipment types of the profile type's joint elements, in order.
    /// </summary>
    ConstantList<SelectionProfileJointElementType> OrderedEquipmentTypes { get; }
}
