using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Gives the profile editor its simplified form of a profile.
/// </summary>
public interface IConcurrentJointElementsSelectionProfileSimplifier
{
    /// <summary>
    /// One simplified matcher for each of the element types, in their order.
    /// </summary>
    JointElementsSelectionProfileSimplifiedForEditor Simplify(JointElementsSelectionProfileData normalizedProfile, ConstantList<SelectionProfileJointElementType> orderedElementTypes);
}
