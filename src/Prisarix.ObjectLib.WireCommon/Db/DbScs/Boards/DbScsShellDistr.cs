using Prisarix.Data;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    /// <summary>
    /// Запись базы о распределительной стойке (шкафе) структурированной кабельной системы.
    /// </summary>
    [DataType(Name = "ScsShellDistr", Text = Localization.WireCommonLocalizationDictionary.ScsShellDistr, Visible = false)]
    public sealed class DbScsShellDistr : DbObject
    {
        /// <summary>
        /// Высота стойки в юнитах
        /// </summary>
        [DataFieldPrimitive(Name = "UnitCount", Text = Localization.WireCommonLocalizationDictionary.UnitCount)]
        public int UnitCount { get; set; }
    }
}
