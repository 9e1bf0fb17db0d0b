/*
 * Hands the DbOpsControlAndOperationDevice type to the ShowTreeControlFilter base and adds no
 * logic of its own.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

[ShowControlFilter]
public sealed class DbOpsControlAndOperationDeviceShowTreeControlFilter : ShowTreeControlFilter
{
    public DbOpsControlAndOperationDeviceShowTreeControlFilter() : base(typeof(DbOpsControlAndOperationDevice))
    {
    }
}
