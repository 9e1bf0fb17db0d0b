using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// The products a profile's rules may pick per joint element type, and why products a profile names can no longer be
/// picked.
/// </summary>
public interface IConcurrentJointElementsProductsProvider
{
    /// <summary>
    /// The project's products of each of the given joint element types (each type listed, with no products if none).
    /// </summary>
    JointElementsProductsCatalog GetAvailableJointProducts(IRepositoryReadAccess readAccess, ConstantList<SelectionProfileJointElementType> equipmentTypes);

    /// <summary>
    /// Those of the given products that are not of the given types, each with its name and the reason.
    /// </summary>
    UnavailableJointElementProducts GetUnavailableJointProducts(IRepositoryReadAccess readAccess, ConstantSet<ProductId> productIds,
        ConstantList<SelectionProfileJointElementType> equipmentTypes);
}
