/*
 * Prepares a documentation register's table block. It looks up the table's mirror block record,
 * reads fill input from the source entries and, if input is available, composes a render structure
 * and fills pages into that record, creating the record when none exists. When input is
 * unavailable, it returns a not-available block with no pages and creates no record.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Guard;

namespace Eldeza.CadTableView;

/*
 * Documentation register block filling.
 */

internal sealed class DocumentationRegisterBlockPreparer<TTemplates> : ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>>
    where TTemplates : class
{
    private readonly IConcurrentDocumentationRegisterRenderStructureComposer _registerComposer;
    private readonly IPlacedTablePagesFiller _filler;
    private readonly IDocumentationRegisterFillInputReader<TTemplates> _inputReader;

    public DocumentationRegisterBlockPreparer(
        IConcurrentDocumentationRegisterRenderStructureComposer registerComposer,
        IPlacedTablePagesFiller filler,
        IDocumentationRegisterFillInputReader<TTemplates> inputReader)
    {
        Guard.ThrowIf.Argument.IsNull(registerComposer);
        Guard.ThrowIf.Argument.IsNull(filler);
        Guard.ThrowIf.Argument.IsNull(inputReader);

        _registerComposer = registerComposer;
        _filler = filler;
        _inputReader = inputReader;
    }

    public TableBlock PrepareBlock(
        CadController cadController,
        FamilyId tableId,
        DocumentationRegisterFillEntries<TTemplates> source,
        TablePaging paging)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(paging);

        // Yields a null id when the table has no mirror record yet; that id is still passed to the
        // not-available block below.
        Prisarix.CadInterop.Objects.Primitives.ObjectId tableMirrorBlockTableRecordId = TableMirrorBlockTableRecords.Find(cadController, tableId);

        DocumentationRegisterFillInputResult input = _inputReader.Read(source);

        // Without usable input, no structure is composed and no record is created.
        if (!input.TryGetInput(out DocumentationRegisterFillInput? registerInput))
        {
            return new TableBlock(input.ToNotAvailableBlock(tableMirrorBlockTableRecordId), Pages: ConstantList<PlacedTablePage>.Empty);
        }

        TableRenderStructure structure = _registerComposer.Compose(registerInput);

        // The record is created only after composing succeeds, so a failed read or compose leaves
        // the drawing without a new record.
        if (tableMirrorBlockTableRecordId.IsNull)
        {
            tableMirrorBlockTableRecordId = TableMirrorBlockTableRecords.Create(cadController, tableId);
        }

        ConstantList<PlacedTablePage> placedPages = _filler.Fill(cadController, tableMirrorBlockTableRecordId, structure, paging);

        // The block is reported available with either the existing or the newly created record.
        return new TableBlock(PlacedTableBlock.Available(tableMirrorBlockTableRecordId), placedPages);
    }
}
