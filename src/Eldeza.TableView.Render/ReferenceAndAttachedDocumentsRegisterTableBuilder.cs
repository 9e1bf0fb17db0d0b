/*
 * Builds the reference and attached documents register. After the register template is split into
 * a header and separator rows, the builder appends the reference documents and then the attached
 * documents as data rows. For each non-empty group it stores a copy of the separator rows, with
 * the group title in the title column, keyed by the index of the group's first data row. The
 * header template, the rows and the keyed separators together make up the
 * DocumentationRegisterTable. An empty group adds neither rows nor a separator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.Render;

/// <summary>
/// Компактный builder реестра ссылочных и прилагаемых документов.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class ReferenceAndAttachedDocumentsRegisterTableBuilder :
    DocumentationRegisterTableBuilderBase<ReferenceAndAttachedDocumentsRegisterFillInput>
{
    /// <summary>
    /// Zero-based index of the second column, where ToRow places the entry Title after Designation.
    /// </summary>
    private const int TitleColumnIndex = 1;

    protected override DocumentationRegisterTable Build(
        ReferenceAndAttachedDocumentsRegisterFillInput input)
    {
        // Content is read through the DocumentationRegisterFillInput type, while RegisterTemplate
        // is read from the input itself.
        var contentInput = (DocumentationRegisterFillInput)input;
        Guard.ThrowIf.Argument.IsNull(input);

        var content = contentInput.Content;
        var template = DocumentationRegisterTemplateSplitter.Split(input.RegisterTemplate);
        var rows = ConstantList.CreateBuilder<TableViewDocumentRow>(0);
        var sectionSeparators = ConstantDictionary.CreateBuilder<int, ConstantList<TableRenderRow>>(0);
        // The order matters because both calls share one rows builder. Reference documents come
        // first, so the separator key for attached documents is offset by their count.
        AppendSection(Strings.ReferenceDocumentsSectionTitle, template.SectionSeparatorRows, content.ReferenceDocuments, rows, sectionSeparators);
        AppendSection(Strings.AttachedDocumentsSectionTitle, template.SectionSeparatorRows, content.AttachedDocuments, rows, sectionSeparators);

        return new DocumentationRegisterTable(
            template.Template,
            rows.MoveToConstant(),
            sectionSeparators.MoveToConstant());
    }

    /// <summary>
    /// Добавляет строки раздела; заголовок раздела встраивается в ячейку строки-разделителя
    /// и появляется только при наличии хотя бы одного элемента раздела.
    /// </summary>
    private static void AppendSection(
        string title,
        ConstantList<TableRenderRow> separatorRows,
        ConstantList<DocumentRegisterEntry> entries,
        ConstantList<TableViewDocumentRow>.Builder rows,
        ConstantDictionary<int, ConstantList<TableRenderRow>>.Builder sectionSeparators)
    {
        // An empty section adds no rows and no separator, so its title never appears.
        if (entries.Count == 0) return;

        // The key is the number of rows already added, which is the index of this section's first
        // row. With 3 reference and 2 attached documents the keys are 0 and 3; with no reference
        // documents the attached separator gets key 0.
        if (separatorRows.Count > 0)
            sectionSeparators.Add(rows.Count, WithTitle(separatorRows, title));

        foreach (var entry in entries)
            rows.Add(entry.ToRow());
    }

    /// <summary>
    /// Подставляет заголовок раздела в ячейку колонки наименования первой строки-разделителя с текстом.
    /// </summary>
    private static ConstantList<TableRenderRow> WithTitle(
        ConstantList<TableRenderRow> separatorRows,
        string title)
    {
        var builder = ConstantList.CreateBuilder<TableRenderRow>(separatorRows.Count);
        // Only the first separator row with a non-empty cell receives the title; earlier rows and
        // all later rows are copied as they are. If no row has text, the list is copied without a
        // title.
        var titleInserted = false;
        foreach (var row in separatorRows)
        {
            if (titleInserted || !HasText(row))
            {
                builder.Add(row);
                continue;
            }

            builder.Add(NewTitleRow(row, title));
            titleInserted = true;
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Создает строку-разделитель с заголовком в колонке наименования; остальные ячейки очищаются.
    /// </summary>
    private static TableRenderRow NewTitleRow(TableRenderRow row, string title)
    {
        var cells = ConstantList.CreateBuilder<TableRenderCell>(row.Cells.Count);
        for (var columnIndex = 0; columnIndex < row.Cells.Count; columnIndex++)
        {
            // The title goes only into column 1. Every other cell's text becomes empty, while the
            // with expression keeps its style. A row with fewer than two cells ends up with no
            // title.
            var text = columnIndex == TitleColumnIndex ? title : string.Empty;
            cells.Add(row.Cells[columnIndex] with { Text = text });
        }

        return row with { Cells = cells.MoveToConstant() };
    }

    private static bool HasText(TableRenderRow row)
    {
        foreach (var cell in row.Cells)
        {
            // Null and empty texts both count as no text.
            if (!string.IsNullOrEmpty(cell.Text))
                return true;
        }

        return false;
    }
}
