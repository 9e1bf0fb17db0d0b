using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadTableView;

/// <summary>
/// List of functions for mirror block table records of background graphics.
/// </summary>
internal static class TableMirrorBlockTableRecords
{
    /// <summary>
    /// Finds the block table record of background graphics being a mirror to the table.
    /// </summary>
    /// <param name="cadController">CAD platform objects controller.</param>
    /// <param name="tableId">The identifier of the table.</param>
    /// <returns>The identifier of the block table record of background graphics.</returns>
    public static ObjectId Find(
        CadController cadController,
        FamilyId tableId)
    {
        // Find and Create build the name the same way, so a record created for a table is found
        // again by its id.
        string blockTableRecordName = TableMirrorBlockTableRecordNameGenerator.GenerateBlockTableRecordName(tableId);

        OpenCadObjectService openCadObjectService = cadController.OpenCadObjectService;

        using CadObjectCookie<IDbBlockTable> blockTableCookie =
            openCadObjectService.OpenBlockTableOrThrow(cadController.EntityDatabaseProvider.GetDatabase(), OpenMode.ForRead);

        if (!openCadObjectService.TryOpenTableRecordByName(blockTableRecordName, blockTableCookie.Object,
                 OpenMode.ForRead, out IDbBlockTableRecord? blockTableRecord))
        {
            // ObjectId.Null means no mirror record exists yet for this table; callers can then
            // create one.
            return ObjectId.Null;
        }

        // The cookie only closes the opened record; its id stays valid after the record is closed.
        using var _ = blockTableRecord.ToCookie();

        return blockTableRecord.ObjectId;
    }

    /// <summary>
    /// Creates the block table record of background graphics being a mirror to the table.
    /// </summary>
    /// <param name="cadController">CAD platform objects controller.</param>
    /// <param name="tableId">The identifier of the table.</param>
    /// <returns>The object identifier of the block table record.</returns>
    public static ObjectId Create(
        CadController cadController,
        FamilyId tableId)
    {
        string blockTableRecordName = TableMirrorBlockTableRecordNameGenerator.GenerateBlockTableRecordName(tableId);

        using CadObjectCookie<IDbBlockTable> blockTableCookie =
            cadController.OpenCadObjectService.OpenBlockTableOrThrow(
                cadController.EntityDatabaseProvider.GetDatabase(), OpenMode.ForWrite);

        IDbBlockTable blockTable = blockTableCookie.Object;

        var entry = CadPrimitivesFactory.CreateBlockTableRecord(
                 blockTable.NewBlockTableEntry<IDbBlockTableRecord>(), blockTableRecordName);

        using CadObjectCookie<IDbBlockTableRecord> blockTableRecordCookie = entry.Append().ToCookie();

        return blockTableRecordCookie.Object.ObjectId;
    }
}
