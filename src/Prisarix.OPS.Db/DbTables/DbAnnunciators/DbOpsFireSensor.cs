/*
 * Shared base for the linear and point fire sensors, adding to DbOpsAnnunciator one HasBase flag
 * stored under the explicit field name HasBase with default false; it holds no type-specific
 * category or image logic.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using static Prisarix.OPS.Db.DbTables.DbAnnunciators.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Windows.Forms;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators
{
    public class DbOpsFireSensor : DbOpsAnnunciator
    {
        /// <summary>
        /// Есть ли основа
        /// </summary>
        [PropertyOrder(212)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.FIRESENSOR_HAS_BASE, 
            Name = "HasBase", Category = PlatformLocalizationDictionary.GENERAL_CATEGORY, 
            DefaultValue = false)]
        public bool HasBase { get; set; }
    }

    /// <summary>
    /// Passes DbOpsFireSensor to ShowTreeControlFilter, as each subclass does for its own type.
    /// </summary>
    [ShowControlFilter()]
    public sealed class DbOpsFireSensorShowTreeControlFilter() : ShowTreeControlFilter(typeof(DbOpsFireSensor))
    { }
}
