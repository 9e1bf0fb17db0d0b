/*
 * Upgrades tee data stored before branch version 30 by copying MainDiameter1 into MainDiameter2
 * for each DbTee in the data source, then saving it. Objects that do not cast to DbTee are
 * skipped. The loop runs inside Begin/EndUpdateTypedSources, and the finally block ends the batch
 * even when a save throws.
 */
using JetBrains.Annotations;
using Prisarix.Data;
using Prisarix.Reflection;
using Guard = Prisarix.Common.Guard.Guard;

namespace Prisarix.WS.DbObjects;
[UsedImplicitly]
public sealed class TeeDiameterConverter: IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull (dataTypedSource,
            nameof (dataTypedSource));
        IDataSource dataSource = ((IDataSourceProvider)dataTypedSource).DataSource;
        if (dataSource.BranchVersion >= 30)
        {
            return;
        }
        dataSource.BeginUpdateTypedSources ();
        try
        {
            foreach (IDataObject dataObject in dataSource.DataTypedSources [typeof (DbTee)].DataObjects)
            {
                var dbTee = ((IItemObject)dataObject).Object as DbTee;
                if (dbTee is null)
                {
                    continue;
                }
                dbTee.MainDiameter2 = dbTee.MainDiameter1;
                ((IItemObject)dataObject).SaveObject (dbTee);
            }
        }
        finally
        {
            dataSource.EndUpdateTypedSources ();
        }
    }

    public int PriorityLevel => 0;
}
