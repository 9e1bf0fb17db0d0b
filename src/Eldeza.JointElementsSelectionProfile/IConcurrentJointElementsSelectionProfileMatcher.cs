using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Finds the repository's products a joint elements selection profile selects.
/// </summary>
public interface IConcurrentJointElementsSelectionProfileMatcher
{
    /// <summary>
    /// Each product the profile selects, with its element type and the index of the first rule that selects it.
    /// </summary>
    ConstantDictionary<ProductId, JointElementsProfileMatch> GetMatchingProducts(IRepositoryReadAccess readAccess, JointElementsSelectionProfileData profile);
}
