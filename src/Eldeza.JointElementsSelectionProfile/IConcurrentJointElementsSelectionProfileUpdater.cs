using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Writes a profile's data into the families of its product.
/// </summary>
public interface IConcurrentJointElementsSelectionProfileUpdater
{
    /// <summary>
    /// Writes the profile's name, catalog, matchers, rules and filters into the product.
    /// </summary>
    void Update(IProduct profileProduct, JointElementsSelectionProfileData newProfileData);
}
