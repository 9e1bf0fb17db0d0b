/*
 * Ties a tree control filter to DbAsuIoModule by passing its type to the base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ShowControlFilter]
public sealed class DbAsuIoModuleShowTreeControlFilter : ShowTreeControlFilter
{
    public DbAsuIoModuleShowTreeControlFilter() : base(typeof(DbAsuIoModule))
    {
    }
}
