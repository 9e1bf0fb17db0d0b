using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// How a placed table is split into pages: the height the first page and each other page may take
/// (a zero first-page height keeps the table on one page), where the next page goes and the gap
/// between pages.
/// </summary>
public sealed record PlacedTablePagination(
    Distance FirstPageMaxHeight, Distance OtherPagesMaxHeight, TablePagesFlow PagesFlow, Distance PagesGap)
{
    /// <summary>
    /// The pagination that keeps the table on a single page.
    /// </summary>
    public static PlacedTablePagination NotSplit { get; } =
        new(Distance.Zero, Distance.Zero, TablePagesFlow.Vertical, Distance.Zero);
}
