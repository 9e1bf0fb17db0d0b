/*
 * Migrates ordinary crosses in a data source whose branch version is below 30. For each DbCross it
 * sets the second main diameter equal to the first and saves the object through its item wrapper.
 */
namespace Prisarix.WS.DbObjects;

using Prisarix.Data;
using Prisarix.Reflection;

/// <summary>
/// Конвертация основной диаметр 1 в равный основному диаметр 2 крестовины.
/// </summary>
public sealed class CrossDiameterConverter : IDbConverter
{
    /// <inheritdoc />
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource);
        IDataSource dataSource = dataTypedSource.DataSource;
        // Sources at branch version 30 or higher are left as they are, which makes a repeated call
        // a no-op.
        if (dataSource.BranchVersion >= 30) return;
        // EndUpdateTypedSources runs in finally, so the update bracket is closed even if a save
        // throws.
        dataSource.BeginUpdateTypedSources();
        try
        {
            foreach (IDataObject dataObject in dataSource.DataTypedSources[typeof(DbCross)].DataObjects)
            {
                if (((IItemObject)dataObject).Object is DbCross cross)
                {
                    // Objects whose item is not a DbCross are skipped without change.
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
