/*
 * Passes the DbOpsControlDevice type to the ShowTreeControlFilter base and adds nothing else.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

[ShowControlFilter]
public sealed class DbOpsControlDeviceShowTreeControlFilter : ShowTreeControlFilter
{
    public DbOpsControlDeviceShowTreeControlFilter() : base(typeof(DbOpsControlDevice))
    {
    }
}
