/*
 * Bundles a stamp's title block form with a table count and an overflow flag.
 */
namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// As a record struct, two instances are equal only when all three values match.
    /// </summary>
    public readonly record struct StampWithTables(StampTitleBlockForm TitleBlockForm, int TableCount, bool HasOverflowingTable);
}
