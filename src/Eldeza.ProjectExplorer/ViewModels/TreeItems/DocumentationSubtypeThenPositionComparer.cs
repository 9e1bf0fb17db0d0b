/*
 * Orders documentation tree items by a key made of the subtype's rank, then an order key built
 * from the view's position and its data object id. Items that are not documentation-set views get
 * a rank placed after the subtypes. Ties, and any pair with a null item, fall back to natural
 * case-insensitive name order.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Windows.Input;
using NaturalSort.Extension;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Order by documentation subtype, then by <see cref="DocumentationSetOrderKey"/> from the view metadata, then by name.
/// </summary>
internal sealed class DocumentationSubtypeThenPositionComparer : IComparer<CategorizedTreeItem>
{
    internal static readonly DocumentationSubtypeThenPositionComparer Instance = new();

    /// <summary>
    /// Given to every item that is not a documentation-set view, so these sort at or after every
    /// subtype rank.
    /// </summary>
    private const int AfterAllSubtypesOrder = int.MaxValue;

    private readonly NaturalSortComparer _naturalSortComparer
            = new(StringComparison.OrdinalIgnoreCase);

    private DocumentationSubtypeThenPositionComparer() { }

    /// <inheritdoc/>
    public int Compare(CategorizedTreeItem? left, CategorizedTreeItem? right)
    {
        // If either side is null, the key step is skipped and only names decide.
        if (left is not null && right is not null)
        {
            var leftKey = GetSortKey(left);
            var rightKey = GetSortKey(right);
            var compared = leftKey.CompareTo(rightKey);
            if (compared != 0)
            {
                return compared;
            }
        }
        return _naturalSortComparer.Compare(left?.Name.Text, right?.Name.Text);
    }

    private static SortKey GetSortKey(CategorizedTreeItem item)
    {
        // Matches only view items whose data is documentation-set data; all other items get the
        // trailing rank and no order key.
        return item is ViewItem
                {
                    ViewData: IDocumentationSetViewData { Subtype: var subtype,
                                                          Position: var position }
                } view
                ? new SortKey(DocumentationSubtypes.GetSortOrder(subtype),
                              new DocumentationSetOrderKey(position, view.Id.DataObjectId.Id))
                : new SortKey(AfterAllSubtypesOrder, null);
    }

    private readonly record struct SortKey(int SubtypeOrder, DocumentationSetOrderKey? OrderKey)
            : IComparable<SortKey>
    {
        public int CompareTo(SortKey other)
        {
            var subtypeCompare = SubtypeOrder.CompareTo(other.SubtypeOrder);
            if (subtypeCompare != 0)
            {
                return subtypeCompare;
            }
            // Nullable.Compare ranks a missing order key below a present one and two missing keys
            // as equal, which leaves the tie to the names.
            return Nullable.Compare(OrderKey, other.OrderKey);
        }
    }
}
