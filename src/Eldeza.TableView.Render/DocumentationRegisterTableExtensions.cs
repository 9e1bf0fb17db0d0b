/*
 * Turns a DocumentationRegisterTable into a render structure. The template and rows are passed to
 * the table composer with an empty list of strings. Separator rows are then added to every data
 * section, while sections of other kinds are left unchanged.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Render;

internal static class DocumentationRegisterTableExtensions
{
    public static TableRenderStructure ToRenderStructure(
        this DocumentationRegisterTable table,
        IConcurrentTableRenderStructureComposer composer)
    {
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(composer);

        var structure = composer.Compose(new TableComposeInput(
            table.Template,
            new TableViewDocumentRows(ConstantList<string>.Empty, table.Rows)));

        // With no separators, the composed structure is returned as is and no sections are
        // rebuilt.
        if (table.SectionSeparators.Count == 0) return structure;

        var sectionsBuilder = ConstantList.CreateBuilder<TableRenderSection>(structure.Sections.Count);

        foreach (var section in structure.Sections)
        {
            sectionsBuilder.Add(section.Kind == TableSectionKind.Data
                ? WithSectionSeparators(section, table.SectionSeparators)
                : section);
        }

        return structure with { Sections = sectionsBuilder.MoveToConstant() };
    }

    private static TableRenderSection WithSectionSeparators(
        TableRenderSection section,
        ConstantDictionary<int, ConstantList<TableRenderRow>> sectionSeparators)
    {
        var rows = ConstantList.CreateBuilder<TableRenderRow>();

        for (var index = 0; index < section.Rows.Count; index++)
        {
            // Keys are row indices in the composed section, after document rows have been
            // inserted. Separators are placed before the row with that index. Key 0 puts them at
            // the top of the section. A key equal to or above the row count is never reached, so
            // those separators are not added. The same map is applied to every data section.
            if (sectionSeparators.TryGetValue(index, out var separatorRows))
            {
                foreach (var separatorRow in separatorRows) rows.Add(separatorRow);
            }

            rows.Add(section.Rows[index]);
        }

        return section with { Rows = rows.MoveToConstant() };
    }
}
