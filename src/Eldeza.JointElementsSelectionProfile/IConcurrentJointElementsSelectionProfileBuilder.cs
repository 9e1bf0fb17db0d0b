using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Builds a joint elements selection profile's data from the families of its product.
/// </summary>
public interface IConcurrentJointElementsSelectionProfileBuilder
{
    /// <summary>
    /// The profile's data: one matcher for each of the supported element types the product defines.
    /// </summary>
    JointElementsSelectionProfileData BuildNormalized(IReadOnlyProduct profile, ConstantList<SelectionProfileJointElementType> supportedElementTypes);
}
