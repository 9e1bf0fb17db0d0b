/*
 * Upgrades pipe data stored before branch version 21 by correcting each DbPipe's outer diameter.
 * Every pipe whose OutDiameter is below or within epsilon of Diameter plus two walls gets that
 * sum. All updates run between BeginUpdateTypedSources and EndUpdateTypedSources, and the finally
 * block closes the batch even if saving throws.
 */
using JetBrains.Annotations;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Guard = Prisarix.Common.Guard.Guard;

namespace Prisarix.WS.DbObjects;
[UsedImplicitly]
public sealed class OutDiameterPipeConverter: IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull (dataTypedSource,
            nameof (dataTypedSource));

        var dataSource = ((IDataSourceProvider)dataTypedSource).DataSource;
        if (dataSource.BranchVersion >= 21)
        {
            return;
        }
        dataSource.BeginUpdateTypedSources ();
        try
        {
            foreach (IDataObject dataObject in dataSource.DataTypedSources [typeof (DbPipe)].DataObjects)
            {
                var dbPipe = ((IItemObject)dataObject).Object as DbPipe;
                if (dbPipe is null)
                {
                    continue;
                }
                var diameterWithWallThicknesses =  dbPipe.Diameter +2.0 * dbPipe.WallThickness;
                var outDiameterPipe = dbPipe.OutDiameter;
                // For example, Diameter 50 and wall 3.5 give 57. An OutDiameter of 0 becomes 57,
                // while 60 is kept. Every pipe is saved either way.
                if (outDiameterPipe < diameterWithWallThicknesses || outDiameterPipe.EqualsWithEpsilon(diameterWithWallThicknesses))
                {
                    dbPipe.OutDiameter = diameterWithWallThicknesses;
                }
                ((IItemObject)dataObject).SaveObject(dbPipe);
            }
        }
        finally
        {
            dataSource.EndUpdateTypedSources ();
        }
    }

    public int PriorityLevel => 0;
}
