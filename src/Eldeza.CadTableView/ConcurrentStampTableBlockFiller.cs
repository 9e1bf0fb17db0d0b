/*
 * Fills a stamp block with a table whose cells carry the stamp's field values. Fill makes a copy
 * of the template with rebuilt sections, composes a render structure from it with
 * ComposeAsCaptured, and passes that structure to the mirror block filler with
 * TablePaging.NotSplit. The two WithValues overloads walk the sections and then their cell
 * overrides, replacing Text on each override whose address has a value. Only with-expression
 * copies and new lists are built, so this code does not modify the passed template.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadTableView;

/// <summary>
/// Заполняет блок штампа таблицей со значениями полей: таблица всегда отрисовывается
/// одним фрагментом, без разбиения на страницы.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentStampTableBlockFiller : IConcurrentStampTableBlockFiller
{
    private readonly IConcurrentTableRenderStructureComposer _composer;
    private readonly IConcurrentTableMirrorBlockFiller _blockFiller;

    public ConcurrentStampTableBlockFiller(IConcurrentTableRenderStructureComposer composer, IConcurrentTableMirrorBlockFiller blockFiller)
    {
        Guard.ThrowIf.Argument.IsNull(composer);
        Guard.ThrowIf.Argument.IsNull(blockFiller);

        _composer = composer;
        _blockFiller = blockFiller;
    }

    public void Fill(CadController cadController, ObjectId blockTableRecordId, TableTemplate template, StampFieldValues values)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        Guard.ThrowIf.Argument.IsNull(values);

        TableRenderStructure structure = _composer.ComposeAsCaptured(template with { Sections = WithValues(template.Sections, values) });
        _blockFiller.Fill(cadController, blockTableRecordId, structure, TablePaging.NotSplit);
    }

    private static ConstantList<TableTemplateSection> WithValues(ConstantList<TableTemplateSection> sections, StampFieldValues values)
    {
        ConstantList<TableTemplateSection>.Builder result = ConstantList.CreateBuilder<TableTemplateSection>(sections.Count);
        for (int sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
        {
            TableTemplateSection section = sections[sectionIndex];
            // The section's position in the template list becomes the section index of the
            // address, so field values are matched by template order.
            result.Add(section with { CellOverrides = WithValues(sectionIndex, section.CellOverrides, values) });
        }
        return result.MoveToConstant();
    }

    private static ConstantList<TableTemplateCellOverride> WithValues(int sectionIndex, ConstantList<TableTemplateCellOverride> cellOverrides, StampFieldValues values)
    {
        ConstantList<TableTemplateCellOverride>.Builder result = ConstantList.CreateBuilder<TableTemplateCellOverride>(cellOverrides.Count);
        foreach (TableTemplateCellOverride cellOverride in cellOverrides)
        {
            // An address is the section index followed by the override's row and column. For
            // example, an override at row 2, column 1 of the second section is looked up as (1, 2,
            // 1).
            StampTemplateCellAddress address = new StampTemplateCellAddress(sectionIndex, cellOverride.RowIndex, cellOverride.ColumnIndex);
            // Values can only land on cells that already have an override. A value whose address
            // has no override is never applied, and an override with no value is kept unchanged.
            result.Add(values.TryGetText(address, out string? text) ? cellOverride with { Text = text } : cellOverride);
        }
        return result.MoveToConstant();
    }
}
