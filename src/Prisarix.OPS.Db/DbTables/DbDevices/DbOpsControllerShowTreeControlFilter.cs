/*
 * Passes the DbOpsController type to the ShowTreeControlFilter base and has no other members.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

[ShowControlFilter]
public sealed class DbOpsControllerShowTreeControlFilter : ShowTreeControlFilter
{
    public DbOpsControllerShowTreeControlFilter() : base(typeof(DbOpsController))
    {
    }
}
