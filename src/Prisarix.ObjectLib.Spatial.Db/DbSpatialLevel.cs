using Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.Spatial.Db
{
    /// <summary>
    /// Record for one floor level. It is registered under the name "SpatialLevel", hidden by
    /// default, and offered only to the administrator application. Places, plans and rooms point at
    /// it through their Level parent field.
    /// </summary>
    [DataType(Name = "SpatialLevel", Text = SpatialDbLocalizationDictionary.Уровни, Visible = false, Application = [ApplicationTypeEnum.Administrator])]
    public sealed class DbSpatialLevel : IDbIdProvider
    {
        /// <summary>
        /// Имя уровня
        /// </summary>
        [DataFieldPrimitive(Name = "Name", Text = SpatialDbLocalizationDictionary.Имя, Main = true)]
        public string Name
        {
            get => this._name;
            set
            {
                // Null is rejected so that the name never becomes null. An empty string is still
                // accepted.
                ThrowIf.Argument.IsNull(value);
                this._name = value;
            }
        }

        /// <summary>
        /// Отметка уровня, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Elevation", Text = SpatialDbLocalizationDictionary.Отметка)]
        public double Elevation { get; set; }

        /// <summary>
        /// Высота уровня, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Height", Text = SpatialDbLocalizationDictionary.Высота)]
        public double Height { get; set; }

        /// <summary>
        /// Таблица объектов, из которой получаются внешние контуры уровня
        /// </summary>
        [DataFieldPrimitive(Name = "BuildingTable", Text = SpatialDbLocalizationDictionary.ТаблицаЗдания)]
        public string BuildingTable
        {
            get => this._buildingTable;
            set
            {
                // Null is rejected here as on every string field in these records. A level with no
                // building table keeps the empty string.
                ThrowIf.Argument.IsNull(value);
                this._buildingTable = value;
            }
        }

        /// <summary>
        /// Id объекта, из которого получаются внешние контуры уровня
        /// </summary>
        [DataFieldPrimitive(Name = "BuildingId", Text = SpatialDbLocalizationDictionary.Здание)]
        public int BuildingId { get; set; }

        /// <summary>
        /// Порядок уровня для формирования списка уровней
        /// </summary>
        [DataFieldPrimitive(Name = "SortOrder", Text = SpatialDbLocalizationDictionary.Порядок)]
        public int SortOrder { get; set; }

        /// <summary>
        /// Id объекта в БД
        /// </summary>
        public int DbId { get; set; }

        #region Поля

        /// <summary>
        /// String fields start empty rather than null, so a freshly constructed record already
        /// meets the setters' non-null rule.
        /// </summary>
        private string _name = string.Empty;
        private string _buildingTable = string.Empty;

        #endregion
    }
}
