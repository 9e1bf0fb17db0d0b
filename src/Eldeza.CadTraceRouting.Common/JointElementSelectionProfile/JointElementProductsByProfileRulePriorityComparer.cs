using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;

/// <summary>
/// Orders joint element products by the selection profile's rules: a product matched by an earlier
/// rule of the profile has the higher priority. Compare is positive when the first product has the
/// higher priority, so sorting by it descending puts the preferred products first. Written from its
/// callers (Eldeza.CadManualTraceRouting.Commands's top-priority selector and routing provider); no file of the first commit holds it.
/// </summary>
public sealed class JointElementProductsByProfileRulePriorityComparer : IComparer<ProductId>
{
    /// <summary>
    /// No profile: every product has the same priority.
    /// </summary>
    public static readonly JointElementProductsByProfileRulePriorityComparer AllProductsEqual =
        new(ConstantDictionary<ProductId, JointElementsProfileMatch>.Empty);

    private readonly ConstantDictionary<ProductId, JointElementsProfileMatch> _productMatches;

    /// <param name="productMatches">The profile's match of each product it allows; a product absent from it
    /// ranks below every matched product.</param>
    public JointElementProductsByProfileRulePriorityComparer(ConstantDictionary<ProductId, JointElementsProfileMatch> productMatches)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(productMatches.IsValid);

        _productMatches = productMatches;
    }

    public int Compare(ProductId x, ProductId y)
    {
        bool xMatched = TryGetMatchedRuleIndex(x, out int xRuleIndex);
        bool yMatched = TryGetMatchedRuleIndex(y, out int yRuleIndex);
        if (xMatched != yMatched)
        {
            return xMatched ? 1 : -1;
        }

        // The lower rule index is the higher priority.
        return xMatched ? yRuleIndex.CompareTo(xRuleIndex) : 0;
    }

    private bool TryGetMatchedRuleIndex(ProductId productId, out int ruleIndex)
    {
        ruleIndex = 0;
        if (!_productMatches.TryGetValue(productId, out var match) || !match.IsValid)
        {
            return false;
        }

        ruleIndex = match.MatchedRuleIndex;
        return true;
    }
}
