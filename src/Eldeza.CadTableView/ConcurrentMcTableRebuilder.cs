/*
 * Turns a TableRenderStructure into an McTableSnapshot and applies it to a live IMcTable. Rebuild
 * builds the whole snapshot first, without touching the table. Then, inside the scope returned by
 * MakeOwnDocumentWorking, it has McTableSnapshots apply the snapshot, sets the scale to 1.0 and
 * calls Update. The static builders handle text styles before sections and defaults, because the
 * name map built from the styles is needed to resolve the text style names used there.
 */
using Eldeza.CadPlatform.Services;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadTableView;

/// <summary>
/// Пересборка рендер-структуры таблицы в живой <see cref="IMcTable"/> через снимок.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentMcTableRebuilder : IConcurrentMcTableRebuilder
{
    public void Rebuild(McTableSnapshots snapshots, CadDatabaseCookie database, IMcTable table, TableRenderStructure structure, TableTextStyleNaming textStyleNaming)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(structure);

        // Only Apply, SetScale and Update run inside the document scope; all mapping from the
        // render structure happens before it.
        McTableSnapshot snapshot = BuildStructureSnapshot(structure, textStyleNaming);
        using (table.MakeOwnDocumentWorking())
        {
            snapshots.Apply(database, table, snapshot);
            table.SetScale(1.0);
            table.Update();
        }
    }

    /// <summary>
    /// Отображает рендер-структуру в снимок: колонки, текстовые стили, секции и значения по умолчанию.
    /// </summary>
    private static McTableSnapshot BuildStructureSnapshot(TableRenderStructure structure, TableTextStyleNaming textStyleNaming)
    {
        List<McTableColumnSnapshot> columns = new List<McTableColumnSnapshot>(structure.Columns.Count);
        foreach (TableRenderColumn column in structure.Columns)
        {
            // Widths become millimetres. A hidden column keeps its width and carries the Hidden
            // flag, so column positions stay aligned with the cells' column indexes.
            columns.Add(new McTableColumnSnapshot(column.Width.Meter.ValueInMillimeter(), column.Hidden));
        }

        List<McTableTextStyleSnapshot> textStyles = new List<McTableTextStyleSnapshot>(structure.TextStyles.Count);
        Dictionary<string, string> styleNames = new Dictionary<string, string>(structure.TextStyles.Count, StringComparer.Ordinal);
        foreach (TableTemplateTextStyle textStyle in structure.TextStyles)
        {
            // The document style name depends on the naming mode: either a name generated from the
            // style or the template's own StyleName.
            string documentStyleName = GetTextStyleName(textStyle, textStyleNaming);
            McTableTextStyleSnapshot style = textStyle.ToCadTextStyle(documentStyleName);
            textStyles.Add(style);
            // The map uses ordinal, case-sensitive keys from template style name to produced style
            // name. TryAdd keeps the first mapping when two template styles share a StyleName, so
            // a later duplicate still gets its own snapshot in textStyles but cannot be reached
            // through the map.
            styleNames.TryAdd(textStyle.StyleName, style.Name);
        }

        McTableTextStyleNames textStyleNames = new McTableTextStyleNames(styleNames);
        List<McTableSectionSnapshot> sections = new List<McTableSectionSnapshot>(structure.Sections.Count);
        foreach (TableRenderSection section in structure.Sections)
        {
            sections.Add(BuildSectionSnapshot(section, textStyleNames));
        }

        return new McTableSnapshot(columns, sections, BuildDefaults(structure, textStyleNames), textStyles);
    }

    private static string GetTextStyleName(TableTemplateTextStyle textStyle, TableTextStyleNaming textStyleNaming)
    {
        switch (textStyleNaming)
        {
            case TableTextStyleNaming.Generated:
                return TableTextStyleNameGenerator.Generate(textStyle);
            case TableTextStyleNaming.Template:
                return textStyle.StyleName;
            default:
                // Any value other than Generated or Template throws, for example an integer cast
                // to the enum that matches no member.
                throw new ArgumentOutOfRangeException(nameof(textStyleNaming), textStyleNaming, null);
        }
    }

    private static McTableSectionSnapshot BuildSectionSnapshot(TableRenderSection section, McTableTextStyleNames textStyleNames)
    {
        McTableSectionType sectionType = section.Kind.ToCadSectionType();

        List<McTableRowSnapshot> rows = new List<McTableRowSnapshot>(section.Rows.Count);
        List<McTableCellSnapshot> cells = new List<McTableCellSnapshot>();
        // Cells are gathered into one flat list per section, each tagged with its row and column
        // index. Row indexes restart at 0 in every section, so cell addresses are
        // section-relative.
        for (int rowIndex = 0; rowIndex < section.Rows.Count; rowIndex++)
        {
            // Row heights are converted to millimetres, with one row snapshot per render row in
            // the same order.
            rows.Add(new McTableRowSnapshot(section.Rows[rowIndex].Height.Meter.ValueInMillimeter()));

            ConstantList<TableRenderCell> rowCells = section.Rows[rowIndex].Cells;
            for (int columnIndex = 0; columnIndex < rowCells.Count; columnIndex++)
            {
                cells.Add(rowCells[columnIndex].ToCadCell(rowIndex, columnIndex, textStyleNames));
            }
        }

        List<McTableCellRange> mergedRegions = new List<McTableCellRange>(section.MergedRegions.Count);
        foreach (TableRenderMergedRegion region in section.MergedRegions)
        {
            // Merged region bounds are passed through unchanged, in the order left, top, right,
            // bottom.
            mergedRegions.Add(new McTableCellRange(region.Left, region.Top, region.Right, region.Bottom));
        }

        return new McTableSectionSnapshot(sectionType, rows, cells, mergedRegions);
    }

    /// <summary>
    /// Значения таблицы по умолчанию берутся из стиля ячейки по умолчанию рендер-структуры;
    /// направление строк сверху вниз, если строки не идут снизу вверх.
    /// </summary>
    private static McTableDefaultsSnapshot BuildDefaults(TableRenderStructure structure, McTableTextStyleNames textStyleNames)
    {
        TableCellStyle style = structure.DefaultCellStyle;

        return new McTableDefaultsSnapshot(
            !structure.RowsBottomToTop,
            style.HorizontalAlignment.ToCadAlignment(),
            style.VerticalAlignment.ToCadAlignment(),
            style.HorizontalFit.ToCadFit(),
            style.VerticalFit.ToCadFit(),
            textStyleNames.GetNameOrDefault(style.TextStyleName),
            style.TextHeight.Meter.ValueInMillimeter(),
            TableColorToCadConverter.Convert(style.TextColor),
            default(McTablePageMode),
            0,
            0.0,
            structure.DecimalSeparators);
    }
}
