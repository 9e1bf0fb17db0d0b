/*
 * Registers through the ShowControlFilter attribute a tree control filter bound to
 * DbOpsExecutiveDevice, whose type is passed to the base constructor.
 */
using Prisarix.Data.Forms.CustomControlServices;
using System.Windows.Forms;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    [ShowControlFilter]
    public sealed class DbOpsExecutiveDeviceShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbOpsExecutiveDeviceShowTreeControlFilter()
            : base(typeof(DbOpsExecutiveDevice))
        {
        }
    }
}
