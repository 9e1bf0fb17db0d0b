/*
 * Creates and erases block table records in a destination CAD database during export. A new record
 * gets a name not yet used in the block table, and its id is returned so a caller can later undo
 * the creation with EraseIfCreated.
 */
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Collections;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal static class ExportBlockTableRecords
{
    /// <summary>
    /// The block table is opened for write because a new entry is appended; the returned id stays
    /// valid after the record's cookie closes.
    /// </summary>
    public static ObjectId CreateBlockTableRecord(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie destinationDatabase,
        string desiredBlockName)
    {
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        Guard.ThrowIf.Argument.IsNull(desiredBlockName);

        using CadObjectCookie<IDbBlockTable> blockTable =
            openCadObjectService.OpenBlockTableOrThrow(destinationDatabase, OpenMode.ForWrite);

        string name = FreeBlockName.Find(destinationDatabase, blockTable.Object, desiredBlockName);

        using CadObjectCookie<IDbBlockTableRecord> blockTableRecord = CadPrimitivesFactory
            .CreateBlockTableRecord(blockTable.Object.NewBlockTableEntry<IDbBlockTableRecord>(), name)
            .Append()
            .ToCookie();

        return blockTableRecord.Object.ObjectId;
    }

    /// <summary>
    /// A null id means nothing was created, and a record that can't be opened for write is left
    /// alone, so this can be called whether or not creation succeeded.
    /// </summary>
    public static void EraseIfCreated(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId)
    {
        if (blockTableRecordId.IsNull)
        {
            return;
        }

        if (!openCadObjectService.TryOpen(blockTableRecordId, OpenMode.ForWrite,
            out IDbBlockTableRecord? blockTableRecord))
        {
            return;
        }

        using (blockTableRecord.ToCookie())
        {
            blockTableRecord.Erase(true);
        }
    }
}
