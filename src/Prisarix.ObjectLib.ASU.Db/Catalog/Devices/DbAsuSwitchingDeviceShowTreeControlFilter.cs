/*
 * Ties a tree control filter to DbAsuSwitchingDevice by passing its type to the base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ShowControlFilter]
public sealed class DbAsuSwitchingDeviceShowTreeControlFilter : ShowTreeControlFilter
{
    public DbAsuSwitchingDeviceShowTreeControlFilter() : base(typeof(DbAsuSwitchingDevice))
    {
    }
}
