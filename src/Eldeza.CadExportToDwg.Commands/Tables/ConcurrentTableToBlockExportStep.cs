using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadExportToDwg.Commands.Tables;

/// <summary>
///     Экспортирует табличные значения проецирования в блок документа DWG. Безопасна при вызове потоками с закрытой
///     базой данных.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentTableToBlockExportStep : IConcurrentTableToBlockExportStep
{
    readonly IConcurrentTableMirrorBlockFiller _mirrorBlockFiller;
    readonly IConcurrentExceptionLogger _exceptionLogger;

    /// <summary>
    ///     Конструктор.
    /// </summary>
    /// <param name="mirrorBlockFiller">
    ///     Заполняет блоки чертежа добавленной в базу данных графикой. Доступен для вызова из фоновых потоков.
    /// </param>
    /// <param name="exceptionLogger"> Регистрирует исключения. Доступен для вызова из фоновых потоков. </param>
    public ConcurrentTableToBlockExportStep(
        IConcurrentTableMirrorBlockFiller mirrorBlockFiller,
        IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(mirrorBlockFiller, nameof(mirrorBlockFiller));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

        _mirrorBlockFiller = mirrorBlockFiller;
        _exceptionLogger = exceptionLogger;
    }

    /// <summary>
    ///     Возвращает блок чертежа с добавленными страницами экспортированй таблицы.
    /// </summary>
    /// <typeparam name="TInput"> Данные для формирования структуры содержимого таблицы.</typeparam>
    /// <param name="cadController"> Открывает объекты САПР.</param>
    /// <param name="destinationDatabase"> База данных чертежа для экспорта блоков.</param>
    /// <param name="tableData"> Данные для формирования структуры содержимого таблицы.</param>
    /// <param name="composer"> Формирует структуру содержимого таблицы.</param>
    /// <param name="paging"> Шаблон постраничного деления таблицы.</param>
    /// <param name="reportCollector"> Сборщик отчёта о проблемах.</param>
    /// <returns>
    ///     Блок чертежа с добавленными страницами экспортированй таблицы или блок, на месте которого таблица не будет доступна.
    /// </returns>
    public TableBlock Export<TInput>(
        CadController cadController,
        CadDatabaseCookie destinationDatabase,
        TableExportData<TInput> tableData,
        IConcurrentTableExportStructureComposer<TInput> composer,
        TablePaging paging,
        IExportToDwgReportCollector reportCollector)
        where TInput : class
    {
        Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
        Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));
        Guard.ThrowIf.Argument.IsNull(composer, nameof(composer));
        Guard.ThrowIf.Argument.IsNull(paging, nameof(paging));
        Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

        // The display name serves both as the block record name and as the label in any problem
        // report, so both always agree.
        string tableName = tableData.Name.DisplayName;

        // A table that cannot supply input never creates a block record; it only adds a report
        // entry and returns an unavailable block with a null id.
        if (!tableData.TryGetInput(out TInput? input, out PlacedTableUnavailableReason unavailableReason))
            return UnavailableTableBlock(tableName, unavailableReason, reportCollector);

        return BuildTableBlock(
            cadController,
            destinationDatabase,
            tableName,
            input,
            composer,
            paging,
            reportCollector);
    }

    /// <summary>
    ///     Создаёт блок чертежа, на месте которого будет находится сообщение о том, что в этом месте таблица - недоступна. Дополняет
    ///     отчет о проблемах.
    /// </summary>
    /// <param name="tableName"> Имя таблицы для вставки.</param>
    /// <param name="reason"> Почему таблица недоступна.</param>
    /// <param name="reportCollector"> Сборщик отчёта о проблемах.</param>
    static TableBlock UnavailableTableBlock(
        string tableName,
        PlacedTableUnavailableReason reason,
        IExportToDwgReportCollector reportCollector)
    {
        // The report entry is added before the block is built, so the reason is recorded even if
        // building the block throws.
        reportCollector.UnavailableTableWasMet(reason, tableName);
        return new TableBlock(
            PlacedTableBlock.Unavailable(reason, ObjectId.Null),
            ConstantList<PlacedTablePage>.Empty);
    }

    /// <summary>
    ///     Создаёт блок чертежа сформированной таблицей.
    /// </summary>
    /// <typeparam name="TInput"> Данные для формирования структуры содержимого таблицы.</typeparam>
    /// <param name="cadController"> Открывает объекты САПР.</param>
    /// <param name="destinationDatabase"> База данных чертежа для экспорта блоков.</param>
    /// <param name="tableName"> Имя таблицы для вставки.</param>
    /// <param name="input"> Данные для формирования структуры содержимого таблицы.</param>
    /// <param name="composer"> Формирует структуру содержимого таблицы.</param>
    /// <param name="paging"> Шаблон постраничного деления таблицы.</param>
    /// <param name="reportCollector"> Сборщик отчёта о проблемах.</param>
    /// <returns>Блок чертежа с добавленными страницами экспортированй таблицы.</returns>
    TableBlock BuildTableBlock<TInput>(
        CadController cadController,
        CadDatabaseCookie destinationDatabase,
        string tableName,
        TInput input,
        IConcurrentTableExportStructureComposer<TInput> composer,
        TablePaging paging,
        IExportToDwgReportCollector reportCollector)
        where TInput : class
    {
        // Starts as null so the catch block can tell whether a record was created before the
        // failure.
        ObjectId blockTableRecordId = ObjectId.Null;

        try
        {
            // The record is created before filling, so a failure in Compose or Fill leaves a
            // partly filled record that the catch block has to erase.
            blockTableRecordId = ExportBlockTableRecords.CreateBlockTableRecord(
                cadController.OpenCadObjectService,
                destinationDatabase,
                tableName);

            // Compose runs inside the try, so a failure in building the structure is reported the
            // same way as a failure while filling.
            ConstantList<PlacedTablePage> pages = _mirrorBlockFiller.Fill(
                cadController,
                blockTableRecordId,
                composer.Compose(input),
                paging);

            return new TableBlock(PlacedTableBlock.Available(blockTableRecordId), pages);
        }
        catch (Exception ex)
        {
            // Any exception is logged, the created record is erased and the table is reported as
            // failed; the caller then gets a NotSupported block with no pages instead of an
            // exception.
            _exceptionLogger.Post(ex);
            ExportBlockTableRecords.EraseIfCreated(cadController.OpenCadObjectService, blockTableRecordId);
            reportCollector.TableExportFailed(tableName);
        }

        // Reached only through the catch block, because the success path returns from inside the
        // try.
        return new TableBlock(PlacedTableBlock.NotSupported, ConstantList<PlacedTablePage>.Empty);
    }
}
