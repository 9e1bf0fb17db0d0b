/*
 * Maps product ids to joint element infos and looks up names by id; Empty is one shared catalog
 * instance with no entries.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TraceRouting.DataCache;

public sealed record JointElementsCatalog(ConstantDictionary<ProductId, JointElementInfo> JointElementInfos)
{
    public static readonly JointElementsCatalog Empty = new JointElementsCatalog(ConstantDictionary<ProductId, JointElementInfo>.Empty);

    /// <summary>
    /// A missing id yields false with a null name; otherwise the name comes from the stored info's
    /// ProductName.
    /// </summary>
    public bool TryGetJointElementProductName(ProductId jointProductId, [MaybeNullWhen(false)] out string jointElementName)
    {
        if (this.JointElementInfos.TryGetValue(jointProductId, out var jointElementInfo))
        {
            jointElementName = jointElementInfo.ProductName;
            return true;
        }

        jointElementName = null;
        return false;
    }
}
