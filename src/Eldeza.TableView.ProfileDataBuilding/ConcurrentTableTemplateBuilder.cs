/*
 * Builds one immutable TableTemplate from flat lists of template records that may belong to
 * several templates. Build picks the root with the smallest data object id and then keeps only the
 * columns, rows, cells, merged regions and text styles whose TemplateId equals that root's
 * FamilyId. Rows, cells and merged regions are grouped into sections by SectionIndex, and the
 * number of sections comes from the rows alone. Columns, and the rows within each section, are
 * placed in order by their index fields. Cells, regions and text styles keep their input order,
 * and the root supplies the table-wide settings.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;

namespace Eldeza.TableView.ProfileDataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTableTemplateBuilder : IConcurrentTableTemplateBuilder
{
    /// <summary>
    /// A default-constructed override used as the "nothing set" value that NullIfEmptyOverride
    /// compares each cell's override against.
    /// </summary>
    private static readonly TableCellStyleOverride EmptyStyleOverride = new();

    public TableTemplate Build(TableTemplateBuildInput input)
    {
        // Only the input object itself is checked here; its lists are read without further null
        // checks.
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        // Roots must hold at least one entry, because selection starts from the first one.
        ITableTemplate root = SelectRootWithSmallestFamilyId(input.Roots.ToReadOnly());
        FamilyId templateId = root.FamilyId;

        // Filtering by templateId drops parts of every other root, so records for several
        // templates can arrive mixed in one input.
        ConstantList<TableTemplateColumn> columns = CreateColumns(PartsOfTemplate(input.Columns.ToReadOnly(), static column => column.TemplateId, templateId));

        ConstantList<TableTemplateSection> sections = CreateSections(
            PartsOfTemplate(input.Rows.ToReadOnly(), static row => row.TemplateId, templateId),
            PartsOfTemplate(input.Cells.ToReadOnly(), static cell => cell.TemplateId, templateId),
            PartsOfTemplate(input.MergedRegions.ToReadOnly(), static region => region.TemplateId, templateId));

        ConstantList<TableTemplateTextStyle> textStyles = CreateTextStyles(
            PartsOfTemplate(input.TextStyles.ToReadOnly(), static style => style.TemplateId, templateId));

        return new TableTemplate(
            root.DefaultCellStyle,
            root.RowsBottomToTop,
            root.PageMode,
            root.PageMaxRows,
            root.PageMaxHeight,
            root.DecimalSeparators,
            columns,
            sections,
            textStyles);
    }

    /// <summary>
    /// Linear scan comparing DataObjectId.Id. The strict less-than keeps the earliest root on ties;
    /// for ids 7, 3, 3 the root at position 1 wins.
    /// </summary>
    private static ITableTemplate SelectRootWithSmallestFamilyId(ReadOnlyList<ITableTemplate> roots)
    {
        ITableTemplate selected = roots[0];

        for (int i = 1; i < roots.Count; i++)
        {
            if (roots[i].FamilyId.DataObjectId.Id < selected.FamilyId.DataObjectId.Id)
            {
                selected = roots[i];
            }
        }

        return selected;
    }

    /// <summary>
    /// Keeps input order. The list is sized for the worst case, where every part matches.
    /// </summary>
    private static ReadOnlyList<T> PartsOfTemplate<T>(ReadOnlyList<T> parts, Func<T, FamilyId> templateIdOf, FamilyId templateId)
    {
        List<T> result = new(parts.Count);

        foreach (T part in parts)
        {
            if (templateIdOf(part) == templateId)
            {
                result.Add(part);
            }
        }

        return result;
    }

    /// <summary>
    /// Column order comes from each column's Index, not from input order, so the indices are
    /// expected to cover 0 to Count-1 once each.
    /// </summary>
    private static ConstantList<TableTemplateColumn> CreateColumns(ReadOnlyList<ITableTemplateColumn> columns)
    {
        ITableTemplateColumn[] byIndex = PlaceByIndex(columns, static column => column.Index);
        ConstantList<TableTemplateColumn>.Builder builder = ConstantList.CreateBuilder<TableTemplateColumn>(byIndex.Length);

        foreach (ITableTemplateColumn column in byIndex)
        {
            builder.Add(new TableTemplateColumn(column.Width, column.Hidden));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Rows decide how many sections exist. Every cell and merged region must carry a SectionIndex
    /// below that count, or GroupBySection indexes past its array.
    /// </summary>
    private static ConstantList<TableTemplateSection> CreateSections(
        ReadOnlyList<ITableTemplateRow> rows,
        ReadOnlyList<ITableTemplateCell> cells,
        ReadOnlyList<ITableTemplateMergedRegion> mergedRegions)
    {
        int sectionCount = CountSections(rows);
        List<ITableTemplateRow>[] rowsBySection = GroupBySection(rows, static row => row.SectionIndex, sectionCount);
        List<ITableTemplateCell>[] cellsBySection = GroupBySection(cells, static cell => cell.SectionIndex, sectionCount);
        List<ITableTemplateMergedRegion>[] regionsBySection = GroupBySection(mergedRegions, static region => region.SectionIndex, sectionCount);

        ConstantList<TableTemplateSection>.Builder builder = ConstantList.CreateBuilder<TableTemplateSection>(sectionCount);

        for (int sectionIndex = 0; sectionIndex < sectionCount; sectionIndex++)
        {
            // Rows are reordered by IndexWithinSection, and the row that lands at position 0
            // supplies the kind for the whole section.
            ITableTemplateRow[] sectionRows = PlaceByIndex<ITableTemplateRow>(rowsBySection[sectionIndex], static row => row.IndexWithinSection);

            builder.Add(new TableTemplateSection(
                sectionRows[0].SectionKind,
                CreateRows(sectionRows),
                CreateCellOverrides(cellsBySection[sectionIndex]),
                CreateMergedRegions(regionsBySection[sectionIndex])));
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableTemplateRow> CreateRows(ReadOnlyList<ITableTemplateRow> rows)
    {
        ConstantList<TableTemplateRow>.Builder builder = ConstantList.CreateBuilder<TableTemplateRow>(rows.Count);

        foreach (ITableTemplateRow row in rows)
        {
            builder.Add(new TableTemplateRow(row.Height));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Row and column positions are copied unchecked against the section's rows or the table's
    /// columns.
    /// </summary>
    private static ConstantList<TableTemplateCellOverride> CreateCellOverrides(ReadOnlyList<ITableTemplateCell> cells)
    {
        ConstantList<TableTemplateCellOverride>.Builder builder = ConstantList.CreateBuilder<TableTemplateCellOverride>(cells.Count);

        foreach (ITableTemplateCell cell in cells)
        {
            // An empty style override becomes null, so later code sees "no override" in one form
            // only.
            builder.Add(new TableTemplateCellOverride(
                cell.RowIndexWithinSection,
                cell.ColumnIndex,
                cell.Text,
                NullIfEmptyOverride(cell.StyleOverride)));
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableTemplateMergedRegion> CreateMergedRegions(ReadOnlyList<ITableTemplateMergedRegion> mergedRegions)
    {
        ConstantList<TableTemplateMergedRegion>.Builder builder = ConstantList.CreateBuilder<TableTemplateMergedRegion>(mergedRegions.Count);

        foreach (ITableTemplateMergedRegion region in mergedRegions)
        {
            builder.Add(new TableTemplateMergedRegion(region.Left, region.TopWithinSection, region.Right, region.BottomWithinSection));
        }

        return builder.MoveToConstant();
    }

    private static ConstantList<TableTemplateTextStyle> CreateTextStyles(ReadOnlyList<ITableTemplateTextStyle> textStyles)
    {
        ConstantList<TableTemplateTextStyle>.Builder builder = ConstantList.CreateBuilder<TableTemplateTextStyle>(textStyles.Count);

        foreach (ITableTemplateTextStyle style in textStyles)
        {
            builder.Add(new TableTemplateTextStyle(
                style.StyleName,
                style.FontFileName,
                style.Height,
                style.Bold,
                style.Italic,
                style.TrueTypeFontName,
                style.Charset,
                style.FontPitch,
                style.FontFamily,
                style.ObliquingAngle,
                style.BigFontFileName,
                style.XScale));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Section count is one more than the largest SectionIndex; rows with indices 0, 0, 1 give 2.
    /// No rows give 0, and then no sections are built.
    /// </summary>
    private static int CountSections(ReadOnlyList<ITableTemplateRow> rows)
    {
        int count = 0;

        foreach (ITableTemplateRow row in rows)
        {
            count = Math.Max(count, row.SectionIndex + 1);
        }

        return count;
    }

    /// <summary>
    /// Every group is created up front, so a section with no cells or regions still gets an empty
    /// list rather than null.
    /// </summary>
    private static List<T>[] GroupBySection<T>(ReadOnlyList<T> parts, Func<T, int> sectionIndexOf, int sectionCount)
    {
        List<T>[] groups = new List<T>[sectionCount];

        for (int i = 0; i < sectionCount; i++)
        {
            groups[i] = new List<T>();
        }

        foreach (T part in parts)
        {
            groups[sectionIndexOf(part)].Add(part);
        }

        return groups;
    }

    /// <summary>
    /// The result has one slot per item, and each item is written to the slot its index names.
    /// Items with indices 2, 0, 1 come out in order 0, 1, 2. An index at or beyond Count throws.
    /// </summary>
    private static T[] PlaceByIndex<T>(ReadOnlyList<T> items, Func<T, int> indexOf)
    {
        T[] byIndex = new T[items.Count];

        foreach (T item in items)
        {
            byIndex[indexOf(item)] = item;
        }

        return byIndex;
    }

    /// <summary>
    /// Uses the == operator of TableCellStyleOverride against the shared default instance. Whether
    /// this matches by content or only by reference depends on how that type defines ==.
    /// </summary>
    private static TableCellStyleOverride NullIfEmptyOverride(TableCellStyleOverride styleOverride)
    {
        return styleOverride == EmptyStyleOverride ? null : styleOverride;
    }
}
