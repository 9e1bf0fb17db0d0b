/*
 * Marks with ShowControlFilter a tree-control filter that passes the DbHtDeviceNode type to its
 * ShowTreeControlFilter base and adds no logic of its own.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.Heating.DB.DbObjects
{
    [ShowControlFilter]
    public sealed class DbHtDeviceNodeShowTreeControlFilter : ShowTreeControlFilter
    {
        #region Constructors

        /// <summary>
        ///     Инициализирует новый экземпляр класса DbHtDeviceNodeShowTreeControlFilter
        /// </summary>
        public DbHtDeviceNodeShowTreeControlFilter()
            : base(typeof(DbHtDeviceNode))
        {
        }

        #endregion
    }
}
