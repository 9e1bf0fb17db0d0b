/*
 * Provides one block table record per symbol drawing in the entity database. The record's name
 * comes from a hash of the drawing's path. An existing record with that name is reused as is.
 * Otherwise the drawing is read into a temporary database, its space record is cloned under that
 * name, and its entities are optionally moved onto a given layer. The reactor uses the same name
 * function to find records to erase, so both must keep producing identical names.
 */
using System.Security.Cryptography;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicSymbolPartsProvider : IConcurrentGraphicSymbolPartsProvider
{
    /// <summary>
    /// Every record name starts with this prefix. Changing it means existing records in drawings
    /// are no longer found and get cloned again.
    /// </summary>
    public const string GraphicSymbolPrefix = "EldezaGraphicSymbol";
    private readonly IConcurrentBlockTableRecordLayerSetter _blockTableRecordLayerSetter;
    private readonly IConcurrentLayerToObjectIdConverter _layerToObjectIdConverter;
    private readonly IConcurrentBlockTableRecordsCloner _blockTableRecordsCloner;

    public ConcurrentGraphicSymbolPartsProvider(IConcurrentBlockTableRecordLayerSetter blockTableRecordLayerSetter,
        IConcurrentLayerToObjectIdConverter layerToObjectIdConverter,
        IConcurrentBlockTableRecordsCloner blockTableRecordsCloner)
    {
        Guard.ThrowIf.Argument.IsNull(blockTableRecordLayerSetter, nameof(blockTableRecordLayerSetter));
        Guard.ThrowIf.Argument.IsNull(layerToObjectIdConverter, nameof(layerToObjectIdConverter));
        Guard.ThrowIf.Argument.IsNull(blockTableRecordsCloner, nameof(blockTableRecordsCloner));

        _blockTableRecordLayerSetter = blockTableRecordLayerSetter;
        _layerToObjectIdConverter = layerToObjectIdConverter;
        _blockTableRecordsCloner = blockTableRecordsCloner;
    }

    /// <summary>
    /// is2DDocument, layer and applyLayerSettings matter only when a new record is cloned. An
    /// existing record's id is returned even if its layer differs.
    /// </summary>
    public ObjectId GetOrAddBlockTableRecord(CadController cadController, string dwgPath, bool is2DDocument,
        Layer layer, bool applyLayerSettings)
    {
        Guard.ThrowIf.Argument.IsNull(dwgPath, nameof(dwgPath));

        var openCadObjectService = cadController.OpenCadObjectService;
        var databaseCookie = cadController.EntityDatabaseProvider.GetDatabase();
        // The block table is closed before cloning starts, so the clone path opens whatever it
        // needs on its own.
        using (var blockTable = openCadObjectService.OpenBlockTableOrThrow(databaseCookie, OpenMode.ForRead))
        {
            var blockTableRecordName = PathToBlockTableRecordName(dwgPath);
            if (openCadObjectService.TryOpenTableRecordByName(blockTableRecordName, blockTable.Object,
                    OpenMode.ForRead, out var blockTableRecord))
            {
                // The id is read before the cookie closes the record.
                using (blockTableRecord.ToCookie())
                {
                    return blockTableRecord.Id;
                }
            }
        }

        return CloneGraphicSymbolParts(cadController, dwgPath, is2DDocument, layer, applyLayerSettings);
    }

    /// <summary>
    /// The name is the prefix plus SHA-256 of the UTF-8 path as lowercase hex. That is 32 bytes at
    /// two characters each, so 19 + 64 = 83 characters, and a byte 0x0A becomes "0a". Paths
    /// differing only in case or separators give different names.
    /// </summary>
    public string PathToBlockTableRecordName(string dwgPath)
    {
        Guard.ThrowIf.Argument.IsNull(dwgPath, nameof(dwgPath));

        using var sha256 = SHA256.Create();
        var hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(dwgPath));
        var sb = new StringBuilder();
        foreach (var b in hashBytes)
        {
            sb.Append(b.ToString("x2"));
        }

        var hashText = sb.ToString();

        return GraphicSymbolPrefix + hashText;
    }

    private ObjectId CloneGraphicSymbolParts(CadController cadController, string dwgPath,
        bool is2DDocument, Layer layer, bool applyLayerSettings)
    {
        var openCadObjectService = cadController.OpenCadObjectService;
        var docManager = cadController.DocManager;
        var targetDatabaseCookie = cadController.EntityDatabaseProvider.GetDatabase();
        // An unreadable drawing yields ObjectId.Null with nothing added, so a later call tries
        // again.
        if (!docManager.TryReadDatabase(dwgPath, out var temporaryDatabase))
        {
            return ObjectId.Null;
        }

        ObjectId newBlockTableRecordObjectId;

        // The temporary database is disposed once cloning ends. The layer step below only touches
        // the target database.
        using (temporaryDatabase)
        {
            var sourceBlockTableRecordId =
                openCadObjectService.GetSpaceRecordId(temporaryDatabase.Get());
            // Success is judged by the output id, not the return value. A Null id trips the
            // postcondition and throws.
            _blockTableRecordsCloner.TryClone(sourceBlockTableRecordId, temporaryDatabase.Get(),
                PathToBlockTableRecordName(dwgPath), targetDatabaseCookie, openCadObjectService,
                BlocksWithProxyCloningStrategy.DontCloneNestedBlocks, out newBlockTableRecordObjectId);
            Guard.ThrowIf.Postcondition.Failed(!newBlockTableRecordObjectId.IsNull,
                "The graphic symbol space record failed to be cloned.");
        }

        // Layer settings are applied only to a freshly cloned record, never to one found by name.
        if (applyLayerSettings)
        {
            var layerObjectId = _layerToObjectIdConverter.GetOrCreate(openCadObjectService, targetDatabaseCookie, layer,
                is2DDocument);
            _blockTableRecordLayerSetter.SetEntitiesLayer(layerObjectId, newBlockTableRecordObjectId,
                openCadObjectService);
        }

        return newBlockTableRecordObjectId;
    }
}
