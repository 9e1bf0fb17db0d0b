/*
 * Maps each of the nine CAD table section types, including combined kinds such as TitleHeaderData,
 * one-to-one onto the same-named TableSectionKind.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableSectionTypeExtensions
{
    public static TableSectionKind ToTableSectionKind(this McTableSectionType sectionType)
    {
        // Each combined type maps as a single value to its single combined kind. Any value outside
        // the nine named ones throws ArgumentOutOfRangeException.
        TableSectionKind result = sectionType switch
        {
            McTableSectionType.Auto => TableSectionKind.Auto,
            McTableSectionType.Data => TableSectionKind.Data,
            McTableSectionType.Header => TableSectionKind.Header,
            McTableSectionType.Title => TableSectionKind.Title,
            McTableSectionType.TitleHeader => TableSectionKind.TitleHeader,
            McTableSectionType.TitleData => TableSectionKind.TitleData,
            McTableSectionType.HeaderData => TableSectionKind.HeaderData,
            McTableSectionType.TitleHeaderData => TableSectionKind.TitleHeaderData,
            McTableSectionType.Summary => TableSectionKind.Summary,
            _ => throw new ArgumentOutOfRangeException(nameof(sectionType), sectionType, null),
        };

        return result;
    }
}
