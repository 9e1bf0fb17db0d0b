namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Reads a table reference's page settings as one pagination.
/// </summary>
public static class TableReferenceExtensions
{
    /// <summary>
    /// The reference's pages: first and other pages' heights, their flow and gap.
    /// </summary>
    public static PlacedTablePagination ToPagination(this ITableReference tableReference)
    {
        Guard.ThrowIf.Argument.IsNull(tableReference);

        return new PlacedTablePagination(tableReference.FirstPageMaxHeight, tableReference.OtherPagesMaxHeight,
            tableReference.PagesFlow, tableReference.PagesGap);
    }
}
