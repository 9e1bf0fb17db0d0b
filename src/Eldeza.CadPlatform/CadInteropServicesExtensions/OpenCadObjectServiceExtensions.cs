/*
 * Extension methods on OpenCadObjectService that open objects of a CAD database and hand them to
 * the caller. The OrThrow methods take an id from the database or a block table, call TryOpen, and
 * turn a failed open into a Guard postcondition failure. Most of them return the object inside a
 * CadObjectCookie, whose Dispose closes it, so callers put them in using statements. The iterator
 * methods open nothing up front: each object opens as the caller's foreach advances. The Try
 * methods return false when a name is absent; otherwise they give back an open object that the
 * caller must close.
 */
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Cookies;

namespace Eldeza.CadPlatform.CadInteropServicesExtensions;

public static class OpenCadObjectServiceExtensions
{
    /// <summary>
    /// The block table, layer table, model space and entity openers default to read mode. The
    /// dictionary, line type and text style openers need the mode spelled out.
    /// </summary>
    public static CadObjectCookie<IDbBlockTable> OpenBlockTableOrThrow(
        this OpenCadObjectService openService, CadDatabaseReadonlyCookie database, OpenMode openMode = OpenMode.ForRead)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        ObjectId blockTableId = database.GetDbBlockTableId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(blockTableId, openMode, out IDbBlockTable? blockTable),
            "tableIsOpened");

        // The cookie now owns the open table: disposing it closes the table, and dropping it
        // without disposal leaves the table open.
        return blockTable.ToCookie();
    }
    public static CadObjectCookie<IDbDictionary> OpenDictionaryOrThrow(
        this OpenCadObjectService openService, CadDatabaseReadonlyCookie database, OpenMode openMode)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        ObjectId dictionaryId = database.GetNamedObjectsDictionaryId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(dictionaryId, openMode, out IDbDictionary? dictionary),
            "dictionaryIsOpened");

        return dictionary.ToCookie();
    }
    public static CadObjectCookie<IDbLineTypeTable> OpenLineTypeTableOrThrow(
        this OpenCadObjectService openService, CadDatabaseReadonlyCookie database, OpenMode openMode)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        ObjectId lineTypeTableId = database.GetLineTypeTableId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(lineTypeTableId, openMode, out IDbLineTypeTable? lineTypeTable),
            "tableIsOpened");

        return lineTypeTable.ToCookie();
    }
    public static CadObjectCookie<IDbLayerTable> OpenLayerTableOrThrow(
        this OpenCadObjectService openService, CadDatabaseReadonlyCookie database, OpenMode openMode = OpenMode.ForRead)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        ObjectId layerTableId = database.GetLayerTableId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(layerTableId, openMode, out IDbLayerTable? layerTable),
            "tableIsOpened");

        return layerTable.ToCookie();
    }
    public static CadObjectCookie<IDbTextStyleTable> OpenTextStyleTableOrThrow(
        this OpenCadObjectService openService, CadDatabaseReadonlyCookie database, OpenMode openMode)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        ObjectId textStyleTableId = database.GetTextStyleTableId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(textStyleTableId, openMode, out IDbTextStyleTable? textStyleTable),
            "tableIsOpened");

        return textStyleTable.ToCookie();
    }
    public static CadObjectCookie<IDbBlockTableRecord> OpenModelSpaceOrThrow(
        this OpenCadObjectService openService, IDbBlockTable blockTable, OpenMode openMode = OpenMode.ForRead)
    {
        Guard.ThrowIf.Argument.IsNull(blockTable, nameof(blockTable));

        // The id comes from the block table's SpaceRecordId, so the caller must already hold the
        // block table open.
        ObjectId modelSpaceId = blockTable.SpaceRecordId();

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(modelSpaceId, openMode, out IDbBlockTableRecord? modelSpace),
            "recordIsOpened");

        return modelSpace.ToCookie();
    }
    /// <summary>
    /// Returns a ref struct iterator over the block table's record ids, so it cannot be kept in a
    /// field. Records open one by one as it advances, and each is left open for the caller to
    /// close. Disposing the iterator disposes only the id enumerator.
    /// </summary>
    public static CadDbObjectIterator<IDbBlockTableRecord> OpenTableRecordsOrThrow(this OpenCadObjectService openService,
        IDbBlockTable blockTable, OpenMode openMode)
    {
        Guard.ThrowIf.Argument.IsNull(blockTable, nameof(blockTable));

        IEnumerable<ObjectId> enumerable = blockTable.GetTableRecords(true);

        return new CadDbObjectIterator<IDbBlockTableRecord>(openService, enumerable.GetEnumerator(), openMode);
    }

    public static Boolean TryOpenTableRecordByName(this OpenCadObjectService openService, String blockTableRecordName,
        IDbBlockTable blockTable, OpenMode openMode,
        [MaybeNullWhen(false)] out IDbBlockTableRecord blockTableRecord)
    {
        Guard.ThrowIf.Argument.IsNull(blockTable, nameof(blockTable));
        Guard.ThrowIf.Argument.IsNull(blockTableRecordName, nameof(blockTableRecordName));

        // An absent name returns false with a null record and opens nothing. A present name whose
        // record then fails to open throws instead of returning false.
        if (!blockTable.Has(blockTableRecordName))
        {
            blockTableRecord = null;
            return false;
        }

        ObjectId recordId = blockTable.GetAt(blockTableRecordName, false);

        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(recordId, openMode, out IDbBlockTableRecord? openedRecord),
            "recordIsOpened");
        // On success the record is open in the given mode, and the caller must close it.
        blockTableRecord = openedRecord;
        return true;
    }

    public static Boolean TryOpenObjectByName<T>(this OpenCadObjectService openService, String objectName,
        IDbDictionary dictionary, OpenMode openMode, [MaybeNullWhen(false)] out T openedObject) where T : ICadDbObject
    {
        Guard.ThrowIf.Argument.IsNull(objectName, nameof(objectName));
        Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

        if (!dictionary.Has(objectName))
        {
            openedObject = default;
            return false;
        }

        ObjectId objectId = dictionary.GetAt(objectName);

        // The object is opened as the base ICadDbObject, so an object of another type does not
        // trip the guard; the type test below rejects it instead.
        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(objectId, openMode, out ICadDbObject? cadDbObject),
            "objectIsOpened");
        // Example: if the object stored under the name does not implement T, the method returns
        // false with openedObject set to default. The object it opened is closed as the method
        // exits.
        if (cadDbObject is T tObject)
        {
            openedObject = tObject;
            return true;
        }
        //если объект открыт то он должен освобождаться,  даже если освобождать его не нужно
        using var unused = cadDbObject.ToCookie();

        openedObject = default;
        return false;
    }

    /// <summary>
    /// Opens the block table for read only long enough to read the id. The table closes when the
    /// cookie leaves scope, and only the id value is returned.
    /// </summary>
    public static ObjectId GetSpaceRecordId(this OpenCadObjectService openService, CadDatabaseReadonlyCookie database)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        using CadObjectCookie<IDbBlockTable> blockTableCookie = openService.OpenBlockTableOrThrow(database, OpenMode.ForRead);

        return blockTableCookie.Object.SpaceRecordId();
    }

    public static CadDbObjectIterator<ICadDbEntity> OpenEntitiesOrThrow(
        this OpenCadObjectService openService, IDbBlockTableRecord blockTableRecord, OpenMode openMode = OpenMode.ForRead)
    {
        Guard.ThrowIf.Argument.IsNull(blockTableRecord, nameof(blockTableRecord));
        // Iterates the record's entities through NewIterator. Each entity opens as the iterator
        // advances and must be closed by the caller.
        return new CadDbObjectIterator<ICadDbEntity>(openService, blockTableRecord.NewIterator(true).GetEnumerator(), openMode);
    }
    /// <summary>
    /// Generic form of the openers above, for any id. A failed open fails the guard instead of
    /// returning.
    /// </summary>
    public static CadObjectCookie<TObject> OpenOrThrow<TObject>(
        this OpenCadObjectService openService, ObjectId id, OpenMode openMode)
        where TObject : class, ICadDbObject
    {
        Guard.ThrowIf.Postcondition.Failed(openService.TryOpen(id, openMode, out TObject? result), "isOpened");

        return result.ToCookie();
    }
}
