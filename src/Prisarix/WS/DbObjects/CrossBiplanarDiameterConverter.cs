/*
 * Migrates biplanar crosses in a data source whose branch version is below 30. For each
 * DbCrossBiplanar it copies the first main diameter into the second and saves the object back.
 */
namespace Prisarix.WS.DbObjects;

using Prisarix.Data;
using Prisarix.Reflection;

/// <summary>
/// Конвертация основной диаметр 1 в равный основному диаметр 2 крестовины разноплоскостной.
/// </summary>
public sealed class CrossBiplanarDiameterConverter : IDbConverter
{
    /// <inheritdoc />
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource);
        IDataSource dataSource = dataTypedSource.DataSource;
        // Sources at branch version 30 or higher are skipped, so running the conversion again on a
        // converted source changes nothing.
        if (dataSource.BranchVersion >= 30) return;
        // The update bracket is closed in finally, so an exception while saving still ends the
        // update.
        dataSource.BeginUpdateTypedSources();
        try
        {
            foreach (IDataObject dataObject in dataSource.DataTypedSources[typeof(DbCrossBiplanar)].DataObjects)
            {
                if (((IItemObject)dataObject).Object is DbCrossBiplanar cross)
                {
                    // After this copy, both main diameters are equal. For example, 100 and 80
                    // become 100 and 100.
                    cross.MainDiameter2 = cross.MainDiameter1;
                    dataObject.As<IItemObject>().SaveObject(cross);
                }
            }
        }
        finally
        {
            dataSource.EndUpdateTypedSources();
        }
    }

    /// <inheritdoc />
    public int PriorityLevel => 0;
}
