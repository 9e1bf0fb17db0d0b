/*
 * Builds a TableRenderStructure from a table template. Compose finds the template's placeholder
 * row and replaces it with the document rows. It renders the result as one continuous page with no
 * row or height limit. ComposeAsCaptured keeps the template's own paging settings and inserts no
 * document rows. For each section, rows are expanded first. Merged regions are then filtered and
 * their row indices shifted by the number of inserted rows. Sections left with no rows are dropped
 * from the result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TableView.Render;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentTableRenderStructureComposer : IConcurrentTableRenderStructureComposer
{
    public TableRenderStructure Compose(TableComposeInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var template = input.Template;
        // The address names one section and one row inside it, or is null when the template has
        // none. Only that section gets document rows.
        var placeholderRowAddress = TableTemplatePlaceholderRowResolver.Resolve(template.Sections);

        return new TableRenderStructure(
            template.RowsBottomToTop,
            TablePageMode.Continuous,
            PageMaxRows: 0,
            PageMaxHeight: Distance.Zero,
            template.DecimalSeparators,
            template.DefaultCellStyle,
            ComposeColumns(template.Columns),
            ComposeSections(template, placeholderRowAddress, input.DocumentRows.Rows),
            template.TextStyles);
    }

    public TableRenderStructure ComposeAsCaptured(TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        return new TableRenderStructure(
            template.RowsBottomToTop,
            template.PageMode,
            template.PageMaxRows,
            template.PageMaxHeight ?? Distance.Zero,
            template.DecimalSeparators,
            template.DefaultCellStyle,
            ComposeColumns(template.Columns),
            ComposeSections(template, placeholderRowAddress: null, ConstantList<TableViewDocumentRow>.Empty),
            template.TextStyles);
    }

    private static ConstantList<TableRenderSection> ComposeSections(
        TableTemplate template,
        TableTemplatePlaceholderRowAddress? placeholderRowAddress,
        ConstantList<TableViewDocumentRow> documentRows)
    {
        var sectionBuilder = ConstantList.CreateBuilder<TableRenderSection>();

        for (var sectionIndex = 0; sectionIndex < template.Sections.Count; sectionIndex++)
        {
            // Every section except the addressed one gets a null index. Since rowIndex == null is
            // never true, those sections are copied row for row.
            var placeholderRowIndex = placeholderRowAddress is { } address && address.SectionIndex == sectionIndex
                ? address.RowIndex
                : (int?)null;

            var section = ComposeSection(template, sectionIndex, placeholderRowIndex, documentRows);

            // An empty section can come from a template section with no rows. It can also be a
            // section whose only row was the placeholder, with zero document rows to insert.
            if (section.Rows.Count > 0)
            {
                sectionBuilder.Add(section);
            }
        }

        return sectionBuilder.MoveToConstant();
    }

    private static ConstantList<TableRenderColumn> ComposeColumns(ConstantList<TableTemplateColumn> templateColumns)
    {
        var builder = ConstantList.CreateBuilder<TableRenderColumn>(templateColumns.Count);

        foreach (var column in templateColumns)
        {
            builder.Add(new TableRenderColumn(column.Width, column.Hidden));
        }

        return builder.MoveToConstant();
    }

    private static TableRenderSection ComposeSection(
        TableTemplate template,
        int sectionIndex,
        int? placeholderRowIndex,
        ConstantList<TableViewDocumentRow> documentRows)
    {
        var section = template.Sections[sectionIndex];
        // Merged regions below are still checked against section.Rows.Count from the template.
        // They are not checked against this composed row list.
        var templateRows = TableTemplateRowComposer.ComposeRows(template, sectionIndex);

        var rowBuilder = ConstantList.CreateBuilder<TableRenderRow>();

        for (var rowIndex = 0; rowIndex < templateRows.Count; rowIndex++)
        {
            var templateRow = templateRows[rowIndex];

            if (rowIndex == placeholderRowIndex)
            {
                // Zero document rows remove the placeholder without a replacement. The rows after
                // it then move up by one, which ToRenderRowIndex mirrors with count - 1 = -1.
                AppendDocumentRows(templateRow, documentRows, rowBuilder);

                continue;
            }

            rowBuilder.Add(templateRow);
        }

        // The document row count is needed here because every template row below the placeholder
        // moves down by that count minus one.
        var mergedRegions = ComposeMergedRegions(
            section,
            template.Columns.Count,
            placeholderRowIndex,
            documentRows.Count);

        return new TableRenderSection(section.Kind, rowBuilder.MoveToConstant(), mergedRegions);
    }

    /// <summary>
    /// Пишет документные строки на месте строки-заглушки шаблона, каждая — копией строки-заглушки с собственными
    /// ячейками. У всех строк, кроме последней, нижняя граница ячеек повторяет верхнюю
    /// (`BottomBorder = TopBorder`); последняя строка сохраняет стили заглушки. Строки-разделители получают
    /// пустые ячейки с теми же стилями.
    /// </summary>
    private static void AppendDocumentRows(
        TableRenderRow placeholderRow,
        ConstantList<TableViewDocumentRow> documentRows,
        ConstantList<TableRenderRow>.Builder rows)
    {
        var cellStyles = CellStylesOf(placeholderRow);
        var lineCellStyles = MirrorTopBorderToBottom(cellStyles);
        var emptyCells = NewEmptyCells(cellStyles);
        var emptyLineCells = NewEmptyCells(lineCellStyles);

        for (var documentRowIndex = 0; documentRowIndex < documentRows.Count; documentRowIndex++)
        {
            // Only the last document row counts as the bottom one. With a single document row,
            // that row keeps the placeholder's styles unchanged.
            var isRowAboveBottom = documentRowIndex == documentRows.Count - 1;
            var rowCellStyles = isRowAboveBottom ? cellStyles : lineCellStyles;
            var separatorCells = isRowAboveBottom ? emptyCells : emptyLineCells;
            var documentRow = documentRows[documentRowIndex];

            // The with expression copies every other member of the placeholder row. Only the cells
            // differ between document rows.
            rows.Add(placeholderRow with
            {
                Cells = documentRow.IsSeparator ? separatorCells : NewCells(documentRow.Cells, rowCellStyles)
            });
        }
    }

    private static ConstantList<TableRenderMergedRegion> ComposeMergedRegions(
        TableTemplateSection section,
        int columnCount,
        int? placeholderRowIndex,
        int documentRowCount)
    {
        var builder = ConstantList.CreateBuilder<TableRenderMergedRegion>();

        foreach (var region in section.MergedRegions)
        {
            // The filters run in this order. Negative or inverted bounds are dropped, then regions
            // outside the grid, then one-cell regions, then regions that overlap the placeholder.
            // Overlapping regions are dropped because that row is replaced by a variable number of
            // rows.
            if (IsMalformed(region)) continue;
            if (IsBeyondGrid(region, columnCount, section.Rows.Count)) continue;
            if (IsSingleCell(region)) continue;
            if (Touches(region, placeholderRowIndex)) continue;

            builder.Add(new TableRenderMergedRegion(
                region.Left,
                ToRenderRowIndex(region.Top, placeholderRowIndex, documentRowCount),
                region.Right,
                ToRenderRowIndex(region.Bottom, placeholderRowIndex, documentRowCount)));
        }

        return builder.MoveToConstant();
    }

    private static bool IsMalformed(TableTemplateMergedRegion region)
    {
        return region.Left < 0
            || region.Top < 0
            || region.Left > region.Right
            || region.Top > region.Bottom;
    }

    private static bool IsBeyondGrid(TableTemplateMergedRegion region, int columnCount, int rowCount)
    {
        return region.Right >= columnCount || region.Bottom >= rowCount;
    }

    private static bool IsSingleCell(TableTemplateMergedRegion region)
    {
        return region.Left == region.Right && region.Top == region.Bottom;
    }

    private static bool Touches(TableTemplateMergedRegion region, int? rowIndex)
    {
        // Overlap is inclusive at both ends. A region from rows 1 to 2 with the placeholder at row
        // 2 is dropped.
        return rowIndex is { } placeholderRowIndex
            && region.Top <= placeholderRowIndex
            && region.Bottom >= placeholderRowIndex;
    }

    private static int ToRenderRowIndex(int templateRowIndex, int? placeholderRowIndex, int documentRowCount)
    {
        // Example with the placeholder at row 2 and 3 document rows. Rows 0 and 1 keep their
        // index, and template row 4 becomes 4 + 3 - 1 = 6. The placeholder row itself never
        // reaches this method, because Touches has already dropped such regions.
        return placeholderRowIndex is { } index && templateRowIndex > index
            ? templateRowIndex + documentRowCount - 1
            : templateRowIndex;
    }

    private static ConstantList<TableCellStyle> MirrorTopBorderToBottom(ConstantList<TableCellStyle> cellStyles)
    {
        var builder = ConstantList.CreateBuilder<TableCellStyle>(cellStyles.Count);

        foreach (var cellStyle in cellStyles)
        {
            builder.Add(cellStyle with { BottomBorder = cellStyle.TopBorder });
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableCellStyle> CellStylesOf(TableRenderRow row)
    {
        var builder = ConstantList.CreateBuilder<TableCellStyle>(row.Cells.Count);

        foreach (var cell in row.Cells)
        {
            builder.Add(cell.Style);
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableRenderCell> NewCells(
        ConstantList<string> texts,
        ConstantList<TableCellStyle> styles)
    {
        var builder = ConstantList.CreateBuilder<TableRenderCell>(styles.Count);

        // The cell count follows the placeholder's styles, not the text count. With 3 styles and 2
        // texts, the third cell is empty. Texts beyond the third are ignored.
        for (var columnIndex = 0; columnIndex < styles.Count; columnIndex++)
        {
            var style = styles[columnIndex];
            var text = columnIndex < texts.Count ? texts[columnIndex] : string.Empty;

            builder.Add(new TableRenderCell(text, style));
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableRenderCell> NewEmptyCells(ConstantList<TableCellStyle> styles)
    {
        var builder = ConstantList.CreateBuilder<TableRenderCell>(styles.Count);

        foreach (var cellStyle in styles)
        {
            builder.Add(new TableRenderCell(string.Empty, cellStyle));
        }

        return builder.MoveToConstant();
    }
}
