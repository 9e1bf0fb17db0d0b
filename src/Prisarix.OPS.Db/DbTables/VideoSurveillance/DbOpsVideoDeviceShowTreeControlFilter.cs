/*
 * Registers a tree control display filter for DbOpsVideoDevice by passing that type to
 * ShowTreeControlFilter.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    [ShowControlFilter]
    public sealed class DbOpsVideoDeviceShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbOpsVideoDeviceShowTreeControlFilter() : base(typeof(DbOpsVideoDevice))
        { }
    }
}
