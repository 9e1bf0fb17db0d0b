namespace Eldeza.CadTableView;

using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataVisualisation;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// Подготавливает фрагмент ЧТЗ из готовой ссылки на вид ЧТЗ: чтение готовых зависимых данных вида,
/// сборка структуры ЧТЗ, измерение, разметка страниц на области печати и размещение мер таблицы.
/// </summary>
internal sealed class TableReferenceBlockPreparer : ITableBlockPreparer<ViewId>
{
    private readonly TableReferenceStructureReader _structureReader;
    private readonly IPlacedTablePagesFiller _filler;

    /// <summary>
    /// Создаёт подготовщик фрагментов ЧТЗ из ссылки на вид ЧТЗ.
    /// </summary>
    /// <param name="tableViewContentProvider">Поставщик содержимого вида ЧТЗ.</param>
    /// <param name="documentRowsProvider">Поставщик строк печатного представления вида ЧТЗ.</param>
    /// <param name="tableComposer">Сборщик структуры ЧТЗ.</param>
    /// <param name="filler">Заполнение разметки страниц реальным содержимым фрагмента.</param>
    public TableReferenceBlockPreparer(
        IConcurrentTableViewContentProvider tableViewContentProvider,
        IConcurrentTableViewDocumentRowsProvider documentRowsProvider,
        IConcurrentTableRenderStructureComposer tableComposer,
        IPlacedTablePagesFiller filler)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewContentProvider, nameof(tableViewContentProvider));
        Guard.ThrowIf.Argument.IsNull(documentRowsProvider, nameof(documentRowsProvider));
        Guard.ThrowIf.Argument.IsNull(tableComposer, nameof(tableComposer));
        Guard.ThrowIf.Argument.IsNull(filler, nameof(filler));

        this._structureReader = new TableReferenceStructureReader(
            tableViewContentProvider,
            documentRowsProvider,
            tableComposer);
        this._filler = filler;
    }

    /// <summary>
    /// Подготавливает фрагмент ЧТЗ из готовой ссылки на вид ЧТЗ.
    /// </summary>
    /// <param name="cadController">Сессия САПР.</param>
    /// <param name="tableId">Идентификатор семейства таблиц, заданный спецификацией.</param>
    /// <param name="source">Ссылка на вид ЧТЗ, заданная спецификацией.</param>
    /// <param name="paging">Область печати и размер бумаги, заданные печатным шаблоном.</param>
    /// <returns>Фрагмент ЧТЗ.</returns>
    public TableBlock PrepareBlock(CadController cadController, FamilyId tableId, ViewId source, TablePaging paging)
    {
        Guard.ThrowIf.Argument.IsNull(paging, nameof(paging));

        // The block record is looked up first so that an unavailable result can still refer to a
        // block left from an earlier placement.
        var blockTableRecord = TableMirrorBlockTableRecords.Find(cadController, tableId);
        var structureResult = this._structureReader.Read(source);
        // When the structure cannot be read, no block is created and no pages are laid out; the
        // result carries the read status and an empty page list.
        if (!structureResult.TryGetStructure(out var structure))
        {
            return new TableBlock(structureResult.ToNotAvailableBlock(blockTableRecord), ConstantList<PlacedTablePage>.Empty);
        }

        // A new block record is created only once a structure is known, so a missing or unready
        // view never adds an empty block to the drawing.
        if (blockTableRecord.IsNull)
        {
            blockTableRecord = TableMirrorBlockTableRecords.Create(cadController, tableId);
        }

        // The filler receives the record that is either found or just created, so it always works
        // on a valid record here.
        var pages = this._filler.Fill(cadController, blockTableRecord, structure, paging);

        return new TableBlock(PlacedTableBlock.Available(blockTableRecord), pages);
    }
}
