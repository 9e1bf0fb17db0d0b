/*
 * Ties a tree control filter to DbAsuSensor by passing its type to the base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ShowControlFilter]
public sealed class DbAsuSensorShowTreeControlFilter : ShowTreeControlFilter
{
    public DbAsuSensorShowTreeControlFilter() : base(typeof(DbAsuSensor))
    {
    }
}
