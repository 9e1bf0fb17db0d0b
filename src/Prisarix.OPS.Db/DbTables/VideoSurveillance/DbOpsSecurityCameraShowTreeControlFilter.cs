using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    /// <summary>
    /// Фильтр показа дерева для <see cref="DbOpsSecurityCamera"/>.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbOpsSecurityCameraShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <inheritdoc />
        public DbOpsSecurityCameraShowTreeControlFilter() : base(typeof(DbOpsSecurityCamera))
        {
        }
    }
}
