/*
 * Splits a table template into a header template and a list of separator rows. The placeholder row
 * found by TableTemplatePlaceholderRowResolver marks the one data section that stays in the
 * header, cut down to that single row. The other composed rows of that section, and all composed
 * rows of every other data section, become separator rows in section order. Non-data sections pass
 * through unchanged. When no placeholder is found, or no separator row results, the original
 * template comes back with an empty separator list, so callers can always use the returned
 * template.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Разделяет документационный шаблон таблицы на голову и строки-разделители раздела.
/// </summary>
internal static class DocumentationRegisterTemplateSplitter
{
    /// <summary>
    /// Возвращает голову шаблона и строки-разделители; если SECTION-строка не найдена или разделителей нет, голова — исходный шаблон, разделители пусты.
    /// </summary>
    public static DocumentationRegisterTemplateSplit Split(TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        // With no placeholder row there is nothing to split off, so the template is returned as
        // is.
        if (TableTemplatePlaceholderRowResolver.Resolve(template.Sections) is not { } placeholderRow)
            return new DocumentationRegisterTemplateSplit(template, ConstantList<TableRenderRow>.Empty);

        // Only sections that stay in the header go here; a data section that is not the target is
        // left out, and it survives only as separator rows.
        var sections = ConstantList.CreateBuilder<TableTemplateSection>(template.Sections.Count);
        var separatorRows = ConstantList.CreateBuilder<TableRenderRow>(0);
        for (var sectionIndex = 0; sectionIndex < template.Sections.Count; sectionIndex++)
        {
            var section = template.Sections[sectionIndex];
            if (section.Kind is not TableSectionKind.Data)
            {
                sections.Add(section);
                continue;
            }
            // Документационная placeholder-строка для разделителя не нужна.
            var isTargetSection = sectionIndex == placeholderRow.SectionIndex;
            // Separators are the TableRenderRow values produced by TableTemplateRowComposer for
            // this section, not the raw template rows.
            var composedRows = TableTemplateRowComposer.ComposeRows(template, sectionIndex);
            for (var rowIndex = 0; rowIndex < composedRows.Count; rowIndex++)
            {
                // Example: a target section with rows 0, 1 and 2 and the placeholder at 1 gives
                // separators from rows 0 and 2, while the header keeps only row 1.
                if (isTargetSection && rowIndex == placeholderRow.RowIndex)
                    continue;
                separatorRows.Add(composedRows[rowIndex]);
            }

            if (isTargetSection)
                sections.Add(PlaceholderRowOnly(section, placeholderRow.RowIndex));
        }

        // If the placeholder was the only data row, the header-only section built above is
        // discarded and the untouched template is returned.
        if (separatorRows.Count == 0)
            return new DocumentationRegisterTemplateSplit(template, ConstantList<TableRenderRow>.Empty);

        // The with expression keeps every other template member and swaps in the rebuilt section
        // list.
        var headerTemplate = template with { Sections = sections.MoveToConstant() };
        return new DocumentationRegisterTemplateSplit(headerTemplate, separatorRows.MoveToConstant());
    }

    /// <summary>
    /// Оставляет в секции только placeholder-строку, перенося её переопределения и объединения в индекс 0.
    /// </summary>
    private static TableTemplateSection PlaceholderRowOnly(
        TableTemplateSection section,
        int placeholderRowIndex)
    {
        var overrides = ConstantList.CreateBuilder<TableTemplateCellOverride>(0);
        foreach (var styleOverride in section.CellOverrides)
        {
            // Overrides for other rows are dropped. One on the placeholder row moves to index 0,
            // because that row becomes the section's only row.
            if (styleOverride.RowIndex != placeholderRowIndex) continue;
            var rebased = styleOverride with { RowIndex = 0 };
            overrides.Add(rebased);
        }

        var mergedRegions = ConstantList.CreateBuilder<TableTemplateMergedRegion>(0);
        foreach (var mergedRegion in section.MergedRegions)
        {
            // Only regions lying wholly inside the placeholder row are kept; a region that spans
            // it and another row is dropped.
            if (mergedRegion.Top != placeholderRowIndex || mergedRegion.Bottom != placeholderRowIndex)
                continue;
            var rebased = mergedRegion with { Top = 0, Bottom = 0 };
            mergedRegions.Add(rebased);
        }

        return new TableTemplateSection(
            section.Kind,
            ConstantList.Create(section.Rows[placeholderRowIndex]),
            overrides.MoveToConstant(),
            mergedRegions.MoveToConstant());
    }
}
