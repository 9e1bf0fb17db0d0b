/*
 * Supplies the CAD blocks that make up a stamp: a frame block cloned from a template drawing into
 * the active database, and one block per requested table. Each table block is reused by its
 * generated name or created empty, then optionally filled. The template drawing is read lazily by
 * a per-call helper, so it is opened only when a missing frame block must be cloned or an inner
 * frame must be measured, and it is disposed when that call ends. Inner frame rectangles are
 * measured from marker positions in the template frame block and cached per frame format in a
 * concurrent dictionary shared by every call on this instance.
 */
using Eldeza.Application;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Concurrent;
using DocManager = Prisarix.CadInterop.Services.DocManager;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Представляет источник частей штампа, безопасный для использования в несколько потоков.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStampPartsProvider : IConcurrentStampPartsProvider
{
    #region Constants

    private const string TemplatesFolderName = "DocumentTemplates";
    private const string TemplateFileName = "Форматы.dwg";

    #endregion

    #region Fields

    private readonly IConcurrentBlockTableRecordsCloner _blockTableRecordsCloner;
    private readonly IConcurrentStampTableBlockFiller _tableBlockFiller;

    /// <summary>
    /// Filled only by TryGetInnerFrame and never cleared, so each format's inner frame is measured
    /// from the template at most once per stored entry, for the lifetime of this instance.
    /// </summary>
    private readonly ConcurrentDictionary<StampFrameFormat, StampInnerFrame> _innerFrames = new();

    private readonly string _templateFilePath;

    #endregion

    #region Constructor

    public ConcurrentStampPartsProvider(IConcurrentBlockTableRecordsCloner blockTableRecordsCloner,
        IConcurrentStampTableBlockFiller tableBlockFiller,
        IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(blockTableRecordsCloner);
        Guard.ThrowIf.Argument.IsNull(tableBlockFiller);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        _blockTableRecordsCloner = blockTableRecordsCloner;
        _tableBlockFiller = tableBlockFiller;

        // The template path is fixed at construction from the local application data folder; the
        // file itself is not touched until a template block is actually needed.
        _templateFilePath = Path.Combine(applicationInformation.LocalAppDataFolder, TemplatesFolderName,
            TemplateFileName);
    }

    #endregion

    #region IConcurrentStampPartsProvider implementation

    public bool TryPrepareParts(CadController cadController, InstanceId stampId, StampFrameFormat frameFormat,
        ReadOnlyList<StampTableRequest> tables, out StampParts parts)
    {
        // A default (uninitialized) list struct is rejected up front, before any database work
        // starts.
        Guard.ThrowIf.Argument.IsStructNotInitialized(tables.IsValid);

        var database = cadController.EntityDatabaseProvider.GetDatabase();
        // Creating the wrapper reads nothing; the template file is opened only if the frame block
        // is missing and has to be cloned.
        using var templateDatabase = new LazyTemplateDatabase(_templateFilePath);

        // Получаем блок с рамкой:
        if (!TryGetOrAddBlock(cadController, database, templateDatabase, frameFormat.ToTemplateBlockName(),
                StampBlockNameGenerator.GenerateFrameBlockName(stampId, frameFormat),
                out var frameBlockId))
        {
            // The frame is found or cloned before any table block is created or filled, so a
            // missing template block leaves the database without new table blocks.
            parts = StampParts.Empty;
            return false;
        }

        var openCadObjectService = cadController.OpenCadObjectService;
        var partsBuilder = ConstantList.CreateBuilder<StampTablePart>(tables.Count);

        foreach (var tableRequest in tables)
        {
            var tableBlockName = StampBlockNameGenerator.GenerateTableBlockName(stampId, tableRequest.Table);

            // Если блока с именем сгенерированным для данной таблицы ещё нет, то blockId будет null,
            // однако для таблицы в любом случае требуется какой-то блок.
            if (!TryFindBlock(openCadObjectService, database, tableBlockName, out var tableBlockId))
            {
                // Ensures every requested table ends up with a block id, even when the block is
                // new and left empty.
                tableBlockId = AddEmptyBlock(openCadObjectService, database, tableBlockName);
            }

            // Если, при запросе таблицы, необходима её запопленение, требуется запропнить её блок.
            if (tableRequest.Fill is { } tableContentFill)
            {
                // Filling runs on both reused and newly created blocks, so a reused block is
                // refilled with the request's current values.
                _tableBlockFiller.Fill(cadController, tableBlockId, tableContentFill.Template, tableContentFill.Values);
            }

            partsBuilder.Add(new StampTablePart(tableRequest.Table, tableBlockId));
        }

        // Tables appear in the parts in the same order as in the request.
        parts = new StampParts(frameBlockId, partsBuilder.MoveToConstant());
        return true;
    }

    public bool TryGetInnerFrame(CadController cadController, StampFrameFormat frameFormat,
        out StampInnerFrame innerFrame)
    {
        // Fast path: a cached format returns without opening the template drawing.
        if (_innerFrames.TryGetValue(frameFormat, out innerFrame))
            return true;

        var openCadObjectService = cadController.OpenCadObjectService;
        using var templateDatabase = new LazyTemplateDatabase(_templateFilePath);

        if (!TryFindBlock(openCadObjectService, templateDatabase.Get(cadController.DocManager),
                frameFormat.ToTemplateBlockName(),
                out var frameBlockId) || !TryReadInnerFrame(openCadObjectService, frameBlockId, out innerFrame))
        {
            // Covers both failures, a missing template block and missing or unreadable markers;
            // nothing is cached in either case.
            innerFrame = default;
            return false;
        }

        // If another thread stored this format first, its value is returned instead, so all
        // callers see one inner frame per format.
        innerFrame = _innerFrames.GetOrAdd(frameFormat, innerFrame);
        return true;
    }

    #endregion

    #region Private members

    private static bool TryReadInnerFrame(OpenCadObjectService openCadObjectService, ObjectId frameBlockId,
        out StampInnerFrame innerFrame)
    {
        // Reads a block from the template drawing, not from the active database.
        if (!openCadObjectService.TryOpen(frameBlockId, OpenMode.ForRead, out IDbBlockTableRecord? frameBlock))
        {
            innerFrame = default;
            return false;
        }

        using var frameBlockCookie = frameBlock.ToCookie();
        var markers = StampFrameMarkers.Read(openCadObjectService, frameBlock);

        // Рамочных маркеров должно быть три, по одному для каждой таблицы, они указывают на размещение
        // внутренней рамки, поскольку содержимое таблиц не должно выходить за её пределы:

        if (!markers.TryGetValue(StampTableKind.Inventory.FrameMarkerTag, out var inventoryMarker) ||
            !markers.TryGetValue(StampTableKind.PageNumbering.FrameMarkerTag, out var numerationMarker) ||
            !markers.TryGetValue("MAIN_STAMP", out var mainMarker))
        {
            innerFrame = default;
            return false;
        }

        // The lower corner mixes markers: X from the inventory marker and Y from the numbering
        // marker. For example, inventory at (20, 5), numbering at (15, 10) and main at (200, 30)
        // give corners (20, 10, 0) and (200, 30, 0). Z is always forced to zero.
        innerFrame = new StampInnerFrame(
            new CadPoint3D(inventoryMarker.Position.X, numerationMarker.Position.Y, 0d),
            new CadPoint3D(mainMarker.Position.X, mainMarker.Position.Y, 0d));
        return true;
    }

    private bool TryGetOrAddBlock(CadController cadController, CadDatabaseCookie database,
        LazyTemplateDatabase templateDatabase, string templateBlockName, string blockName,
        out ObjectId blockId)
    {
        var openCadObjectService = cadController.OpenCadObjectService;
        // The OR short-circuits, so an existing block in the target database is reused and the
        // template drawing is read only when that block is missing.
        return TryFindBlock(openCadObjectService, database, blockName, out blockId) ||
               TryCloneTemplateBlock(openCadObjectService, templateDatabase.Get(cadController.DocManager),
                   templateBlockName,
                   database, blockName, out blockId);
    }

    private bool TryCloneTemplateBlock(OpenCadObjectService openCadObjectService,
        CadDatabaseCookie templateDatabase, string templateBlockName,
        CadDatabaseCookie database, string blockName, out ObjectId blockId)
    {
        if (!TryFindBlock(openCadObjectService, templateDatabase, templateBlockName, out var templateBlockId))
        {
            // A missing template block is reported as false rather than thrown, so TryPrepareParts
            // returns false with empty parts.
            blockId = ObjectId.Null;
            return false;
        }

        // Даже если клонируем блок впервые, то TryClone может вернуть false, если во время клонирования возникла
        // ошибка, и в таком случае id блока будет равен null.
        if (!_blockTableRecordsCloner.TryClone(templateBlockId, templateDatabase, blockName, database,
            openCadObjectService, BlocksWithProxyCloningStrategy.DontCloneNestedBlocks, out blockId) && blockId.IsNull)
        {
            // Only a failed clone that also yields no id throws. A false result that still carries
            // a non-null id is treated as success and that id is returned.
            throw new InvalidOperationException(
                $"The stamp template block {templateBlockName} failed to be cloned to {blockName}.");
        }

        return true;
    }

    private static bool TryFindBlock(OpenCadObjectService openCadObjectService, CadDatabaseCookie database,
        string blockName, out ObjectId blockId)
    {
        // The block table is opened read-only and disposed on return; only the found record's id
        // leaves this method.
        using var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(database, OpenMode.ForRead);
        if (!openCadObjectService.TryOpenTableRecordByName(blockName, blockTableCookie.Object, OpenMode.ForRead,
                out var block))
        {
            blockId = ObjectId.Null;
            return false;
        }

        using var blockCookie = block.ToCookie();
        blockId = block.Id;
        return true;
    }

    private static ObjectId AddEmptyBlock(OpenCadObjectService openCadObjectService, CadDatabaseCookie database,
        string blockName)
    {
        // Opened for write because a new record is added to the table.
        using var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(database, OpenMode.ForWrite);
        var newBlock = CadPrimitivesFactory.CreateBlockTableRecord(
            blockTableCookie.Object.NewBlockTableEntry<IDbBlockTableRecord>(), blockName);

        // The id is read from the appended record, so the caller gets the id of the block now in
        // the database.
        using var blockCookie = newBlock.Append().ToCookie();
        return blockCookie.Object.Id;
    }

    #endregion

    #region LazyTemplateDatabase class

    /// <summary>
    /// Defers reading the template drawing until the first Get and reuses the same database for
    /// later calls within one operation. Dispose releases it only if it was ever read.
    /// </summary>
    private sealed class LazyTemplateDatabase : IDisposable
    {
        private readonly string _filePath;

        private TemporaryDatabase? _database;

        public LazyTemplateDatabase(string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath);

            _filePath = filePath;
        }

        public CadDatabaseCookie Get(DocManager docManager)
        {
            if (_database is null)
            {
                if (!docManager.TryReadDatabase(_filePath, out var database))
                {
                    // A missing or unreadable template file throws instead of returning false, so
                    // the exception passes through the Try methods that call Get.
                    throw new InvalidOperationException($"Could not read the stamp template file {_filePath}");
                }

                _database = database;
            }

            return _database.Get();
        }

        public void Dispose()
        {
            _database?.Dispose();
        }
    }

    #endregion
}
