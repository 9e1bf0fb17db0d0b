/*
 * Builds the CAD block that mirrors a documentation register table. It looks up any existing
 * mirror block record, then asks the input reader for fill input. If input is available, it
 * composes a render structure, creates the block record when none exists, and fills its pages
 * using the register's pagination. Otherwise the reader's status is mapped to a not-ready or
 * unavailable block, and no block record is created or filled.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using System;

namespace Eldeza.CadTableView;

internal sealed class DocumentationRegisterBlockPreparer : IPlacedTableBlockPreparer<IDocumentationRegisterData>
{
    private readonly IConcurrentDocumentationRegisterRenderStructureComposer _registerComposer;
    private readonly IPlacedTablePagesFiller _filler;
    private readonly IDocumentationRegisterFillInputReader _inputReader;

    public DocumentationRegisterBlockPreparer(
        IConcurrentDocumentationRegisterRenderStructureComposer registerComposer,
        IPlacedTablePagesFiller filler,
        IDocumentationRegisterFillInputReader inputReader)
    {
        Guard.ThrowIf.Argument.IsNull(registerComposer);
        Guard.ThrowIf.Argument.IsNull(filler);
        Guard.ThrowIf.Argument.IsNull(inputReader);

        _registerComposer = registerComposer;
        _filler = filler;
        _inputReader = inputReader;
    }

    public PlacedTableBlock PrepareBlock(
        CadController cadController,
        FamilyId registerId,
        IDocumentationRegisterData register)
    {
        Guard.ThrowIf.Argument.IsNull(register);

        // The lookup runs before the input is read, so even a not-ready or unavailable result
        // carries the existing block record id, which may be null.
        var blockTableRecordId = TableMirrorBlockTableRecords.Find(cadController, registerId);
        var inputResult = _inputReader.Read(register);

        if (!inputResult.TryGetInput(out DocumentationRegisterFillInput? input))
        {
            return ToPlacedTableBlock(inputResult.Status, blockTableRecordId);
        }

        var renderStructure = _registerComposer.Compose(input);
        // Creation waits until input was read and composed, so a register without usable input
        // never gets a new block record.
        if (blockTableRecordId.IsNull)
        {
            blockTableRecordId = TableMirrorBlockTableRecords.Create(cadController, registerId);
        }

        // Pagination is reached through the IPlacedTableData view of the register; if the register
        // does not implement that interface, this cast throws InvalidCastException after the block
        // record may already have been created.
        _filler.Fill(cadController, blockTableRecordId, renderStructure, ((IPlacedTableData)register).Pagination);
        return PlacedTableBlock.Available(blockTableRecordId);
    }

    private static PlacedTableBlock ToPlacedTableBlock(
        DocumentationRegisterFillInputStatus status,
        ObjectId blockTableRecordId)
    {
        // For example, TemplateNotFound becomes Unavailable with reason ContentNotFound, while
        // NotInSet becomes Unavailable with PreparationFailed; any status not listed here throws
        // ArgumentOutOfRangeException.
        return status switch
        {
            DocumentationRegisterFillInputStatus.NotReady
                => PlacedTableBlock.NotReady(blockTableRecordId),
            DocumentationRegisterFillInputStatus.NotInSet
                => PlacedTableBlock.Unavailable(PlacedTableUnavailableReason.PreparationFailed, blockTableRecordId),
            DocumentationRegisterFillInputStatus.TemplateNotFound
                => PlacedTableBlock.Unavailable(PlacedTableUnavailableReason.ContentNotFound, blockTableRecordId),
            _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
        };
    }
}
