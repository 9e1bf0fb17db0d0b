using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Gives the connection size filters a joint element type's rules may hold.
/// </summary>
public interface IConcurrentJointElementSizeFilterSignaturesProvider
{
    /// <summary>
    /// The size filters of the element type's inlet and outlet, in order; throws for a type with no known connection points.
    /// </summary>
    ConstantList<JointElementConnectionSizeFilterSignature> GetSizeFilterSignaturesOrThrow(SelectionProfileJointElementType elementType);
}
