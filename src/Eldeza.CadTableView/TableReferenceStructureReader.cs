namespace Eldeza.CadTableView;

using System;
using System.Threading;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.DataVisualisation;
using Eldeza.TableView.Render;

/// <summary>
/// Чтение и сборка структуры ЧТЗ по готовой ссылке на вид ЧТЗ на готовых зависимых данных вида.
/// </summary>
internal sealed class TableReferenceStructureReader
{
    private readonly IConcurrentTableViewContentProvider _tableViewContentProvider;
    private readonly IConcurrentTableViewDocumentRowsProvider _documentRowsProvider;
    private readonly IConcurrentTableRenderStructureComposer _tableComposer;

    /// <summary>
    /// Создаёт читатель структуры ЧТЗ.
    /// </summary>
    /// <param name="tableViewContentProvider">Поставщик содержимого вида ЧТЗ.</param>
    /// <param name="documentRowsProvider">Поставщик строк печатного представления вида ЧТЗ.</param>
    /// <param name="tableComposer">Сборщик структуры ЧТЗ.</param>
    public TableReferenceStructureReader(
        IConcurrentTableViewContentProvider tableViewContentProvider,
        IConcurrentTableViewDocumentRowsProvider documentRowsProvider,
        IConcurrentTableRenderStructureComposer tableComposer)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewContentProvider, nameof(tableViewContentProvider));
        Guard.ThrowIf.Argument.IsNull(documentRowsProvider, nameof(documentRowsProvider));
        Guard.ThrowIf.Argument.IsNull(tableComposer, nameof(tableComposer));

        this._tableViewContentProvider = tableViewContentProvider;
        this._documentRowsProvider = documentRowsProvider;
        this._tableComposer = tableComposer;
    }

    /// <summary>
    /// Читает готовое содержимое вида ЧТЗ и строки его печатного представления и собирает структуру ЧТЗ.
    /// Строки читаются без отмены; отсутствующие и недоступные данные вида возвращаются статусом.
    /// </summary>
    /// <param name="sourceViewId">Идентификатор вида ЧТЗ.</param>
    /// <returns>Результат чтения: структура, статус доступности или отсутствия вида ЧТЗ.</returns>
    public TableReferenceStructureResult Read(ViewId sourceViewId)
    {
        // Each step returns at its first missing piece, so later providers are never called for a
        // view that is not ready or not found.
        var contentResult = this._tableViewContentProvider.GetContent(sourceViewId);
        if (!contentResult.TryGetValue(out var content))
        {
            return ToNotAvailableResult(contentResult.Status);
        }

        // A view without template data is reported as unavailable, apart from the view status,
        // because composing needs the template.
        if (!content.TableTemplate.TryGetData(out var template))
        {
            return TableReferenceStructureResult.Unavailable(PlacedTableUnavailableReason.TemplateNotCaptured);
        }

        // The call takes no cancellation token, so a slow read of document rows cannot be stopped
        // from here.
        var rowsResult = this._documentRowsProvider.GetDocumentRows(content, CancellationToken.None);
        if (!rowsResult.TryGetValue(out var documentRows))
        {
            return ToNotAvailableResult(rowsResult.Status);
        }

        // Rows without columns produce the NoDocumentColumns reason instead of an empty composed
        // table.
        if (!documentRows.HasColumns)
        {
            return TableReferenceStructureResult.Unavailable(PlacedTableUnavailableReason.NoDocumentColumns);
        }

        return TableReferenceStructureResult.Available(
            this._tableComposer.Compose(new TableComposeInput(template, documentRows)));
    }

    /// <summary>
    /// Преобразует статус доступности вида ЧТЗ в результат без структуры.
    /// </summary>
    private static TableReferenceStructureResult ToNotAvailableResult(TableViewStatus status) =>
        status switch
        {
            TableViewStatus.NotReady => TableReferenceStructureResult.NotReady,
            TableViewStatus.ProfileNotFound => TableReferenceStructureResult.Unavailable(PlacedTableUnavailableReason.ProfileNotFound),
            TableViewStatus.ViewNotFound or TableViewStatus.RemovedBySourceModel or TableViewStatus.HiddenBySourceModel =>
                TableReferenceStructureResult.Unavailable(PlacedTableUnavailableReason.SourceViewNotFound),
            _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
        };
}
