/*
 * Measures the row heights that a CAD table actually draws for a render structure. A
 * TableDrawnHeightsMemory over the shared heights store plans which part of the structure still
 * needs measuring. Only that part is rebuilt into a scratch IMcTable inside the given block table
 * record, and its drawn heights are read. The memory then completes the full result from the
 * stored and new heights. The scratch table is erased after each measurement. For a database that
 * has a document, it is remembered and restored on the next call for the same record.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.CadPlatform.Cookies;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

internal sealed class DrawnRowHeightsMeasurer : IDrawnRowHeightsMeasurer
{
    private readonly IConcurrentMcTableRebuilder _rebuilder;
    private readonly TableDrawnHeightsMemory _heightsMemory;

    /// <summary>
    /// Together these identify the scratch table last created for a document-backed record. Both
    /// start as Null and are only ever replaced together.
    /// </summary>
    private ObjectId _measureBlockTableRecordId = ObjectId.Null;
    private ObjectId _measureTableId = ObjectId.Null;

    public DrawnRowHeightsMeasurer(IConcurrentMcTableRebuilder rebuilder, IConcurrentTableDrawnHeightsStore heightsStore)
    {
        Guard.ThrowIf.Argument.IsNull(rebuilder);
        Guard.ThrowIf.Argument.IsNull(heightsStore);
        _rebuilder = rebuilder;
        _heightsMemory = new TableDrawnHeightsMemory(heightsStore);
    }

    public ConstantList<ConstantList<Distance>> Measure(
        CadController cadController,
        CadDatabaseCookie database,
        IDbBlockTableRecord record,
        TableRenderStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(record);
        Guard.ThrowIf.Argument.IsNull(structure);

        var measurement = _heightsMemory.PlanMeasurement(structure);
        // When the plan leaves nothing to measure, no table is touched and an empty list goes to
        // Complete.
        var measuredHeights = measurement.StructureToMeasure is null
            ? ConstantList<Distance>.Empty
            : MeasureInTable(cadController, database, record, measurement.StructureToMeasure);

        return measurement.Complete(measuredHeights);
    }

    private ConstantList<Distance> MeasureInTable(
        CadController cadController,
        CadDatabaseCookie database,
        IDbBlockTableRecord record,
        TableRenderStructure structureToMeasure)
    {
        using var tableCookie = RestoreOrCreateMeasureTable(cadController, database, record);
        var table = tableCookie.Object;
        try
        {
            _rebuilder.Rebuild(cadController.McTableSnapshots, database, table, structureToMeasure, TableTextStyleNaming.Generated);
            // Heights are read for the row count of section 0 only, so the rows to measure must
            // sit in the first section.
            return table.GetDrawnRowHeights(structureToMeasure.Sections[0].Rows.Count);
        }
        finally
        {
            // Erasing in finally keeps the scratch table out of the drawing even if the rebuild or
            // the height read throws. RestoreErased un-erases it on a later call.
            table.Erase(true);
        }
    }

    private CadObjectCookie<IMcTable> RestoreOrCreateMeasureTable(
        CadController cadController,
        CadDatabaseCookie database,
        IDbBlockTableRecord record)
    {
        var document = cadController.DocManager.Document(database);
        if (document is null)
        {
            return NewMeasureTable(record);
        }

        if (record.ObjectId.Equals(_measureBlockTableRecordId))
        {
            return RestoreErased(cadController.OpenCadObjectService, _measureTableId);
        }

        var table = NewMeasureTable(record);
        _measureBlockTableRecordId = record.ObjectId;
        _measureTableId = table.Object.ObjectId;
        return table;
    }

    private static CadObjectCookie<IMcTable> NewMeasureTable(IDbBlockTableRecord record)
    {
        return CadPrimitivesFactory.AddMcTableTo(record.NewEntry<IMcTable>(), record.ObjectId).ToCookie();
    }

    private static CadObjectCookie<IMcTable> RestoreErased(OpenCadObjectService openCadObjectService, ObjectId tableId)
    {
        if (!openCadObjectService.TryOpen(tableId, OpenMode.ForWrite, true, out IMcTable table))
        {
            throw new InvalidOperationException($"Erased table {tableId} cannot be opened");
        }

        var cookie = table.ToCookie();
        cookie.Object.Erase(false);
        return cookie;
    }
}
