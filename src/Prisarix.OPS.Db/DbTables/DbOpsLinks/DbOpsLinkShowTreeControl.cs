/*
 * Registers a tree-view filter for DbOpsLink items by passing that type to ShowTreeControlFilter.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks
{
    [ShowControlFilter]
    public sealed class DbOpsLinkShowTreeControl : ShowTreeControlFilter
    {
        public DbOpsLinkShowTreeControl() : base(typeof(DbOpsLink)) { }
    }
}
