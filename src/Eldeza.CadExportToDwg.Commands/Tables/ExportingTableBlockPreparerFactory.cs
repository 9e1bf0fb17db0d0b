using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.LongOperationProgress;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadExportToDwg.Commands.Tables;

/// <summary>
///     Обеспечивает генерацию и кеширование результатов экспорта табличных блоков в чертеж.
/// </summary>
sealed class ExportingTableBlockPreparerFactory :
    IConcurrentTableReferenceBlockPreparerFactory,
    IConcurrentDocumentationRegisterBlockPreparerFactory
{
    readonly IConcurrentTableToBlockExportStep _exportStep;
    readonly IConcurrentTableExportStructureComposer<TableViewExportContent> _tableViewComposer;
    readonly IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> _documentationRegisterComposer;
    readonly CadDatabaseCookie _destinationDatabase;
    readonly ConstantDictionary<FamilyId, TableExportData<TableViewExportContent>> _tableViewsData;
    readonly ConstantDictionary<FamilyId, TableExportData<DocumentationRegisterFillInput>> _documentationRegistersData;
    readonly IProgressTrackingSession _progressTracker;
    readonly IExportToDwgReportCollector _reportCollector;

    /// <summary>
    /// Caches each result per table data and paging pair, so the same table with the same paging is
    /// exported once and reused. The key holds the data object itself, so reuse depends on how
    /// TableExportData compares for equality. This is a plain Dictionary with no locking.
    /// </summary>
    readonly Dictionary<(object exportData, TablePaging paging), TableBlock> _exportedBlocks = [];

    /// <summary>
    ///     Конструктор.
    /// </summary>
    /// <param name="exportStep"> Будет вызван для создания блока чертежа с таблицей.</param>
    /// <param name="tableViewComposer"> Формирует структуру содержимого таблицы.</param>
    /// <param name="documentationRegisterComposer"> Формирует структуру содержимого реестра документации.</param>
    /// <param name="destinationDatabase"> База данных чертежа для экспорта блоков.</param>
    /// <param name="tableViewsData">
    ///     Данные для формирования структуры содержимого таблиц файлов, размещаемых на видах моделей.
    /// </param>
    /// <param name="documentationRegistersData">
    ///     Данные для формирования структуры содержимого таблиц выборок реестра документации, размещаемых на видах моделей.
    /// </param>
    /// <param name="progressTracker"> Предоставляет информацию о ходе операции.</param>
    /// <param name="reportCollector"> Сборщик отчёта о проблемах.</param>
    public ExportingTableBlockPreparerFactory(
        IConcurrentTableToBlockExportStep exportStep,
        IConcurrentTableExportStructureComposer<TableViewExportContent> tableViewComposer,
        IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> documentationRegisterComposer,
        CadDatabaseCookie destinationDatabase,
        ConstantDictionary<FamilyId, TableExportData<TableViewExportContent>> tableViewsData,
        ConstantDictionary<FamilyId, TableExportData<DocumentationRegisterFillInput>> documentationRegistersData,
        IProgressTrackingSession progressTracker,
        IExportToDwgReportCollector reportCollector)
    {
        Guard.ThrowIf.Argument.IsNull(exportStep, nameof(exportStep));
        Guard.ThrowIf.Argument.IsNull(tableViewComposer, nameof(tableViewComposer));
        Guard.ThrowIf.Argument.IsNull(documentationRegisterComposer, nameof(documentationRegisterComposer));
        Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
        // ConstantDictionary is a struct; IsValid rejects a default instance that was never
        // initialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(tableViewsData.IsValid, nameof(tableViewsData));
        Guard.ThrowIf.Argument.IsStructNotInitialized(documentationRegistersData.IsValid, nameof(documentationRegistersData));
        Guard.ThrowIf.Argument.IsNull(progressTracker, nameof(progressTracker));
        Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

        _exportStep = exportStep;
        _tableViewComposer = tableViewComposer;
        _documentationRegisterComposer = documentationRegisterComposer;
        _destinationDatabase = destinationDatabase;
        _tableViewsData = tableViewsData;
        _documentationRegistersData = documentationRegistersData;
        _progressTracker = progressTracker;
        _reportCollector = reportCollector;
    }

    /// <inheritdoc cref="IConcurrentTableReferenceBlockPreparerFactory.Create"/>
    public ITableBlockPreparer<ViewId> Create() =>
        new Preparer<ViewId, TableViewExportContent>(this, _tableViewComposer, _tableViewsData);

    /// <inheritdoc cref="IConcurrentDocumentationRegisterBlockPreparerFactory.Create{TTemplates}"/>
    public ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>> Create<TTemplates>()
        where TTemplates : class =>
        new Preparer<DocumentationRegisterFillEntries<TTemplates>, DocumentationRegisterFillInput>(
            this,
            _documentationRegisterComposer,
            _documentationRegistersData);

    /// <summary>
    ///     Возвращает уже экспортированные записи, а если их нет, вызывает <see cref="_exportStep" />.
    /// </summary>
    /// <typeparam name="TInput"> Данные для формирования структуры содержимого таблицы.</typeparam>
    /// <param name="cadController"> Открывает объекты САПР.</param>
    /// <param name="tableData"> Данные для формирования структуры содержимого таблицы.</param>
    /// <param name="composer"> Формирует структуру содержимого таблицы.</param>
    /// <param name="paging"> Шаблон постраничного деления таблицы.</param>
    /// <returns>
    ///     Блок чертежа с добавленными страницами экспортированй таблицы или блок, на месте которого таблица не будет доступна.
    /// </returns>
    TableBlock GetOrExport<TInput>(
        CadController cadController,
        TableExportData<TInput> tableData,
        IConcurrentTableExportStructureComposer<TInput> composer,
        TablePaging paging)
        where TInput : class
    {
        // Progress is reported both before and after the lookup, so each request counts as two
        // processed items, whether it hits the cache or not.
        string tableName = tableData.Name.DisplayName;
        _progressTracker.OnItemProcessed(tableName);

        // The same data with a different paging is a separate entry and is exported again as a
        // separate block.
        var key = (tableData, paging);

        // Unavailable and failed results are cached too, so a table that failed once is neither
        // exported again nor reported again for the same paging.
        if (!_exportedBlocks.TryGetValue(key, out TableBlock blockTable))
        {
            blockTable = _exportStep.Export(
                cadController,
                _destinationDatabase,
                tableData,
                composer,
                paging,
                _reportCollector);

            // Add throws if the key is already present; reentrant or concurrent calls for the same
            // key between the lookup and this line would hit that.
            _exportedBlocks.Add(key, blockTable);
        }

        _progressTracker.OnItemProcessed(tableName);
        return blockTable;
    }

    /// <summary>
    /// Binds one composer and one set of table data to the factory, so each request goes through
    /// the factory's shared cache.
    /// </summary>
    sealed class Preparer<TSource, TInput> : ITableBlockPreparer<TSource>
        where TInput : class
    {
        readonly ExportingTableBlockPreparerFactory _factory;
        readonly IConcurrentTableExportStructureComposer<TInput> _composer;
        readonly ConstantDictionary<FamilyId, TableExportData<TInput>> _tablesData;

        public Preparer(
            ExportingTableBlockPreparerFactory factory,
            IConcurrentTableExportStructureComposer<TInput> composer,
            ConstantDictionary<FamilyId, TableExportData<TInput>> tablesData)
        {
            Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));
            Guard.ThrowIf.Argument.IsNull(composer, nameof(composer));
            Guard.ThrowIf.Argument.IsStructNotInitialized(tablesData.IsValid, nameof(tablesData));

            _factory = factory;
            _composer = composer;
            _tablesData = tablesData;
        }

        /// <summary>
        /// The source names the placed table only; its export data was built beforehand under the placing's id.
        /// </summary>
        public TableBlock PrepareBlock(CadController cadController, FamilyId tableId, TSource source, TablePaging paging) =>
            _factory.GetOrExport(cadController, _tablesData[tableId], _composer, paging);
    }
}
