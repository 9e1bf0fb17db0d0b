using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Tests a product against the ordered selection rules of a matcher.
/// </summary>
public interface IConcurrentJointElementsSelectionRulesMatcher
{
    /// <summary>
    /// Gives the index of the first of the matcher's rules the product passes; false when it passes none.
    /// </summary>
    bool TryGetFirstMatchedRuleIndex(IRepositoryReadAccess readAccess, IReadOnlyProduct product, JointElementMatcher matcher, out int ruleIndex);
}
