/*
 * Defines one view's place in a documentation set, together with its number overrides and stamps,
 * and sorts views first by subtype and then by order key.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly record struct ViewInSetOrder
(
    DocumentationSubtype Subtype,
    DocumentationSetOrderKey OrderKey,
    InstanceId Id,
    NumberOverride NumberOverride,
    NumberOverride PageNumberOverride,
    ConstantList<StampNumberingItem> Stamps
) : IComparable<ViewInSetOrder>
{
    /// <summary>
    /// For example, if the subtype sort orders are 1 and 2, the first view sorts earlier whatever
    /// its key; only equal sort orders fall through to OrderKey. Id, the overrides and Stamps take
    /// no part, so CompareTo can return 0 for records that are not Equal.
    /// </summary>
    public int CompareTo(ViewInSetOrder other)
    {
        var subtypeSortOrder = DocumentationSubtypes.GetSortOrder(Subtype);
        var otherSubtypeSortOrder = DocumentationSubtypes.GetSortOrder(other.Subtype);

        var result = subtypeSortOrder.CompareTo(otherSubtypeSortOrder);
        return result is 0
            ? OrderKey.CompareTo(other.OrderKey)
            : result;
    }
}
