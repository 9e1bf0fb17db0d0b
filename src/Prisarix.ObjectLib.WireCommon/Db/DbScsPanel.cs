using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Запись базы о панели (блоке) структурированной кабельной системы со шлейфами.
    /// </summary>
    public abstract class DbScsPanel : DbContactTrainProvider, IDbScsPanel
    {
        /// <summary>
        /// Способ установки панели
        /// </summary>
        [DataFieldPrimitive(Name = "InstallationType", Text = Localization.WireCommonLocalizationDictionary.InstallationType)]
        public DeviceInstallationType InstallationType { get; set; }
    }
}
