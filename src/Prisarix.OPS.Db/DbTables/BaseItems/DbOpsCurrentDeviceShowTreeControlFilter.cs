/*
 * Tree filter, marked ShowControlFilter, bound to DbOpsCurrentDevice through the type passed to
 * its base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.BaseItems
{
	[ShowControlFilter]
	public sealed class DbOpsCurrentDeviceShowTreeControlFilter : ShowTreeControlFilter
	{
		public DbOpsCurrentDeviceShowTreeControlFilter() : base(typeof(DbOpsCurrentDevice)) { }
	}
}
