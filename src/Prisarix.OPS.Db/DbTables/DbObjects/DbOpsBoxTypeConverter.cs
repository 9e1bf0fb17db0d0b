/*
 * Builds DbOpsBox records from stored DbOpsCommutationDevice records by copying the name, series,
 * description, document, code, manufacturer, mass and dimensions into new data objects.
 */
namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Переносит старый тип DbOpsCommutationDevice в новый
/// DbOpsBox, чтобы старые проекты открывались без потери данных.
/// </summary>
public sealed class DbOpsBoxTypeConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // Runs only while the target source holds no objects, so a source that already has boxes
        // is never filled again and no duplicates appear.
        if (dataTypedSource.DataObjects.Count != 0)
            return;

        IDataTypedSource oldSource = dataTypedSource.DataSource.DataTypedSources[typeof(DbOpsCommutationDevice)];
        if (oldSource.DataObjects.Count == 0)
            return;

        foreach (IDataObject dataObject in oldSource.DataObjects)
        {
            // Entries that hold any other object are skipped.
            if (dataObject.Object is not DbOpsCommutationDevice node)
                continue;

            IDataObject dataObjectNew = dataTypedSource.AddNewDataObject();
            // The commutation type and the used address count are not carried over, and every new
            // box gets 10 contact pairs. The old records stay in their source.
            var dataNodeNew = new DbOpsBox
            {
                DbName = node.DbName,
                DbSeries = node.DbSeries,
                DbDescription = node.DbDescription,
                DbDocument = node.DbDocument,
                DbCode = node.DbCode,
                Manufacturer = node.Manufacturer,
                Mass = node.Mass,
                DbHeight = node.DbHeight,
                DbWidth = node.DbWidth,
                DbDepth = node.DbDepth,
                ContactPairCount = 10
            };
            dataObjectNew.SaveObject(dataNodeNew);
        }
    }

    public int PriorityLevel => 1;
}
