/*
 * Marked ShowControlFilter, this tree filter binds to DbOpsCurrentControlDevice by passing that
 * type to its base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.BaseItems
{
	[ShowControlFilter]
	public sealed class DbOpsCurrentControlDeviceShowTreeControlFilter : ShowTreeControlFilter
	{
		public DbOpsCurrentControlDeviceShowTreeControlFilter() : base(typeof(DbOpsCurrentControlDevice)) { }
	}
}
