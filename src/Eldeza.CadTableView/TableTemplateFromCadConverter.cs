/*
 * Converts a CAD table snapshot into a TableTemplate. TryConvert rejects a snapshot with no
 * columns or no data section. Otherwise it turns every cell into a TableCellStyle once, grouped
 * per section. Those lists feed two later steps: the template's default style, which takes the
 * most common value of each property across all cells, and the per-cell overrides, which keep only
 * cells that have text or differ from that default. The default must therefore exist before
 * sections are converted. Columns, rows and merges are copied with millimetre lengths turned into
 * Distance values, and text styles are mapped one to one.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadTableView;

public static class TableTemplateFromCadConverter
{
    /// <summary>
    /// Returns false with a null template only for the two structural checks below; a failure
    /// inside a later conversion throws instead of returning false.
    /// </summary>
    public static bool TryConvert(
        McTableSnapshot snapshot,
        [MaybeNullWhen(false)] out TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(snapshot);

        // An empty column list and a section list without any Data section are both rejected
        // before any conversion work is done.
        if (snapshot.Columns.Count == 0 ||
            !HasDataSection(snapshot.Sections))
        {
            template = null;
            return false;
        }

        McTableDefaultsSnapshot defaults = snapshot.Defaults;
        // Built once and passed to both the default-style capture and the section conversion, so
        // every cell is converted to a style only once.
        ConstantList<ConstantList<TableCellStyle>> cellStyles = ConvertCellStyles(snapshot.Sections);
        TableCellStyle defaultCellStyle = CaptureDefaultCellStyle(defaults, cellStyles);

        // The template takes the negation of UpToDown, not the value itself.
        template = new TableTemplate(
            defaultCellStyle,
            !defaults.UpToDown,
            defaults.DecimalSeparators,
            ConvertColumns(snapshot.Columns),
            ConvertSections(snapshot.Sections, cellStyles, defaultCellStyle),
            ConvertTextStyles(snapshot.TextStyles));
        return true;
    }

    /// <summary>
    /// Stops at the first Data section and returns false for an empty section list.
    /// </summary>
    private static bool HasDataSection(IReadOnlyList<McTableSectionSnapshot> sections)
    {
        foreach (McTableSectionSnapshot section in sections)
        {
            if (section.Kind == McTableSectionType.Data)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Outer index is the section index and inner index is the cell's position in section.Cells;
    /// CaptureCellOverrides relies on this alignment when it indexes the inner list by cell
    /// position.
    /// </summary>
    private static ConstantList<ConstantList<TableCellStyle>> ConvertCellStyles(
        IReadOnlyList<McTableSectionSnapshot> sections)
    {
        ConstantList<ConstantList<TableCellStyle>>.Builder result =
            ConstantList.CreateBuilder<ConstantList<TableCellStyle>>(sections.Count);

        foreach (McTableSectionSnapshot section in sections)
        {
            ConstantList<TableCellStyle>.Builder cellStyles =
                ConstantList.CreateBuilder<TableCellStyle>(section.Cells.Count);

            foreach (McTableCellSnapshot cell in section.Cells)
            {
                cellStyles.Add(cell.ToTableCellStyle());
            }

            result.Add(cellStyles.MoveToConstant());
        }

        return result.MoveToConstant();
    }

    /// <summary>
    /// Starts from the snapshot defaults and replaces each listed property with its most common
    /// value over every cell of every section, so the default best matches the actual cells and
    /// fewer overrides are needed; properties not listed keep the value from defaults. Selectors
    /// that return a nullable value bind to the nullable overload of MostCommonValue.
    /// </summary>
    private static TableCellStyle CaptureDefaultCellStyle(
        McTableDefaultsSnapshot defaults,
        ConstantList<ConstantList<TableCellStyle>> cellStyles)
    {
        TableCellStyle defaultCellStyle = defaults.ToTableCellStyle();

        return defaultCellStyle with
        {
            LeftBorder = MostCommonValue(cellStyles, cellStyle => cellStyle.LeftBorder),
            TopBorder = MostCommonValue(cellStyles, cellStyle => cellStyle.TopBorder),
            RightBorder = MostCommonValue(cellStyles, cellStyle => cellStyle.RightBorder),
            BottomBorder = MostCommonValue(cellStyles, cellStyle => cellStyle.BottomBorder),
            TextWidthFactor = MostCommonValue(cellStyles, cellStyle => cellStyle.TextWidthFactor),
            TextIndent = MostCommonValue(cellStyles, cellStyle => cellStyle.TextIndent),
            TextVerticalIndent = MostCommonValue(cellStyles, cellStyle => cellStyle.TextVerticalIndent),
            LineSpacingFactor = MostCommonValue(cellStyles, cellStyle => cellStyle.LineSpacingFactor),
            TextWeight = MostCommonValue(cellStyles, cellStyle => cellStyle.TextWeight),
            TextAngle = MostCommonValue(cellStyles, cellStyle => cellStyle.TextAngle),
            TextOblique = MostCommonValue(cellStyles, cellStyle => cellStyle.TextOblique),
            TextEffects = MostCommonValue(cellStyles, cellStyle => cellStyle.TextEffects),
            Wipeout = MostCommonValue(cellStyles, cellStyle => cellStyle.Wipeout),
            PlaceBelow = MostCommonValue(cellStyles, cellStyle => cellStyle.PlaceBelow),
            Enabled = MostCommonValue(cellStyles, cellStyle => cellStyle.Enabled),
            ValueFormat = MostCommonValue(cellStyles, cellStyle => cellStyle.ValueFormat)
        };
    }

    /// <summary>
    /// Counts each value and keeps the first one whose count strictly exceeds the current best, so
    /// on a tie the value that reached that count first wins. For example, A, B, B, A gives B: B
    /// reaches 2 on the third cell, and A's later 2 is not greater. With no cells it returns
    /// default(T).
    /// </summary>
    private static T MostCommonValue<T>(
        ConstantList<ConstantList<TableCellStyle>> cellStyles,
        Func<TableCellStyle, T> selector)
        where T : struct
    {
        Dictionary<T, int> counts = [];
        T result = default;
        int resultCount = 0;

        foreach (ConstantList<TableCellStyle> cellStyleList in cellStyles)
        {
            foreach (TableCellStyle cellStyle in cellStyleList)
            {
                T value = selector(cellStyle);
                int newCount = counts.GetValueOrDefault(value) + 1;
                counts[value] = newCount;

                if (newCount > resultCount)
                {
                    result = value;
                    resultCount = newCount;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Same tally as the non-nullable overload, but null is counted as its own candidate in
    /// nullCount, because a Dictionary key cannot be null. With no cells the result is null.
    /// </summary>
    private static T? MostCommonValue<T>(
        ConstantList<ConstantList<TableCellStyle>> cellStyles,
        Func<TableCellStyle, T?> selector)
        where T : struct
    {
        Dictionary<T, int> counts = [];
        int nullCount = 0;
        T? result = null;
        int resultCount = 0;

        foreach (ConstantList<TableCellStyle> cellStyleList in cellStyles)
        {
            foreach (TableCellStyle cellStyle in cellStyleList)
            {
                T? value = selector(cellStyle);
                int newCount;

                if (value is { } actualValue)
                {
                    newCount = counts.GetValueOrDefault(actualValue) + 1;
                    counts[actualValue] = newCount;
                }
                else
                {
                    newCount = ++nullCount;
                }

                if (newCount > resultCount)
                {
                    // Assigning value rather than actualValue lets a null win when nulls are the
                    // most frequent.
                    result = value;
                    resultCount = newCount;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Each column keeps its Hidden flag, and its width is converted from millimetres.
    /// </summary>
    private static ConstantList<TableTemplateColumn> ConvertColumns(
        IReadOnlyList<McTableColumnSnapshot> columns)
    {
        ConstantList<TableTemplateColumn>.Builder result =
            ConstantList.CreateBuilder<TableTemplateColumn>(columns.Count);

        foreach (McTableColumnSnapshot column in columns)
        {
            result.Add(new TableTemplateColumn(
                ConvertLength(column.Width),
                column.Hidden));
        }

        return result.MoveToConstant();
    }

    private static ConstantList<TableTemplateSection> ConvertSections(
        IReadOnlyList<McTableSectionSnapshot> sections,
        ConstantList<ConstantList<TableCellStyle>> cellStyles,
        TableCellStyle defaultCellStyle)
    {
        ConstantList<TableTemplateSection>.Builder result =
            ConstantList.CreateBuilder<TableTemplateSection>(sections.Count);

        // An index loop is used so that the section and its style list from cellStyles stay paired
        // by position.
        for (int sectionIndex = 0; sectionIndex < sections.Count; ++sectionIndex)
        {
            McTableSectionSnapshot section = sections[sectionIndex];
            ConstantList<TableTemplateRow> rows = ConvertRows(section.Rows);
            ConstantList<TableTemplateCellOverride> cellOverrides = CaptureCellOverrides(
                section.Cells,
                cellStyles[sectionIndex],
                defaultCellStyle);
            ConstantList<TableTemplateMergedRegion> mergedRegions = ConvertMergedRegions(section.Merges);

            result.Add(new TableTemplateSection(
                section.Kind.ToTableSectionKind(),
                rows,
                cellOverrides,
                mergedRegions));
        }

        return result.MoveToConstant();
    }

    private static ConstantList<TableTemplateRow> ConvertRows(
        IReadOnlyList<McTableRowSnapshot> rows)
    {
        ConstantList<TableTemplateRow>.Builder result =
            ConstantList.CreateBuilder<TableTemplateRow>(rows.Count);

        foreach (McTableRowSnapshot row in rows)
        {
            result.Add(new TableTemplateRow(ConvertLength(row.Height)));
        }

        return result.MoveToConstant();
    }

    /// <summary>
    /// Assumes cellStyles has the same count and order as cells, which ConvertCellStyles
    /// guarantees. A cell is kept when it has non-empty text or AsOverrideOf returns a non-null
    /// override. A cell with empty text and a null override is dropped. The builder starts at
    /// capacity 0 because the number of kept cells is not known in advance.
    /// </summary>
    private static ConstantList<TableTemplateCellOverride> CaptureCellOverrides(
        IReadOnlyList<McTableCellSnapshot> cells,
        ConstantList<TableCellStyle> cellStyles,
        TableCellStyle defaultCellStyle)
    {
        ConstantList<TableTemplateCellOverride>.Builder result =
            ConstantList.CreateBuilder<TableTemplateCellOverride>(0);

        for (int cellIndex = 0; cellIndex < cells.Count; ++cellIndex)
        {
            McTableCellSnapshot cell = cells[cellIndex];
            TableCellStyleOverride? styleOverride = cellStyles[cellIndex].AsOverrideOf(defaultCellStyle);

            if (!string.IsNullOrEmpty(cell.Text) || styleOverride is not null)
            {
                result.Add(new TableTemplateCellOverride(
                    cell.Row,
                    cell.Column,
                    cell.Text,
                    styleOverride));
            }
        }

        return result.MoveToConstant();
    }

    private static ConstantList<TableTemplateMergedRegion> ConvertMergedRegions(
        IReadOnlyList<McTableCellRange> merges)
    {
        ConstantList<TableTemplateMergedRegion>.Builder result =
            ConstantList.CreateBuilder<TableTemplateMergedRegion>(merges.Count);

        foreach (McTableCellRange merge in merges)
        {
            // The constructor takes column before row for each corner, unlike the row-first order
            // used for cell overrides.
            result.Add(new TableTemplateMergedRegion(
                merge.FirstColumn,
                merge.FirstRow,
                merge.LastColumn,
                merge.LastRow));
        }

        return result.MoveToConstant();
    }

    private static ConstantList<TableTemplateTextStyle> ConvertTextStyles(
        IReadOnlyList<McTableTextStyleSnapshot> textStyles)
    {
        ConstantList<TableTemplateTextStyle>.Builder result =
            ConstantList.CreateBuilder<TableTemplateTextStyle>(textStyles.Count);

        foreach (McTableTextStyleSnapshot textStyle in textStyles)
        {
            result.Add(textStyle.ToTableTextStyle());
        }

        return result.MoveToConstant();
    }

    /// <summary>
    /// Converts millimetres to metres before wrapping the value. An exception from
    /// Distance.CreateOrThrow is not caught here and propagates out of TryConvert.
    /// </summary>
    private static Distance ConvertLength(double millimeters)
    {
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(millimeters));
    }
}
