/*
 * Registered on DbOpsDeviceType, this converter seeds default device types through CreateDefault
 * at priority level 0.
 */
using Prisarix.Data;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

public sealed class DbOpsDeviceTypeConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
        => DbOpsDeviceType.CreateDefault(dataTypedSource);

    public int PriorityLevel => 0;
}
