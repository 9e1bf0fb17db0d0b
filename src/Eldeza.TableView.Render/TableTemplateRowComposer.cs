/*
 * Turns one section of a table template into render rows. For each section row, it makes one cell
 * per template column. Each cell starts from empty text and the template's default cell style,
 * then takes on every cell override aimed at that row and column.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Компонует строки секции шаблона: ячейки по столбцам, со стилем по умолчанию и переопределениями ячеек.
/// </summary>
internal static class TableTemplateRowComposer
{
    /// <summary>
    /// sectionIndex must be a valid index into template.Sections. Every returned row has exactly
    /// template.Columns.Count cells, even where no override touches it.
    /// </summary>
    public static ConstantList<TableRenderRow> ComposeRows(TableTemplate template, int sectionIndex)
    {
        var section = template.Sections[sectionIndex];
        var rows = ConstantList.CreateBuilder<TableRenderRow>(section.Rows.Count);

        for (var rowIndex = 0; rowIndex < section.Rows.Count; rowIndex++)
        {
            var cells = ConstantList.CreateBuilder<TableRenderCell>(template.Columns.Count);

            for (var columnIndex = 0; columnIndex < template.Columns.Count; columnIndex++)
            {
                var text = string.Empty;
                var style = template.DefaultCellStyle;

                // A later override of the same cell is laid over the earlier ones.
                foreach (var cellOverride in section.CellOverrides)
                {
                    if (cellOverride.RowIndex != rowIndex || cellOverride.ColumnIndex != columnIndex) continue;

                    // A null Text keeps the text so far, so an override can change only the style.
                    // For example, overrides "A" then null leave "A".
                    text = cellOverride.Text ?? text;
                    style = style.OverriddenBy(cellOverride.StyleOverride);
                }

                cells.Add(new TableRenderCell(text, style));
            }

            rows.Add(new TableRenderRow(section.Rows[rowIndex].Height, cells.MoveToConstant()));
        }

        return rows.MoveToConstant();
    }
}
