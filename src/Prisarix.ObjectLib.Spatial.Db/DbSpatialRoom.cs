/*
 * Describes one room as a "SpatialRoom" data type. Each room hangs off a DbSpatialLevel through
 * Level and carries a number, name, height, position and clockwise rotation. It also holds a
 * contour string, a reference to a territory object by table name and id, and an id from an
 * external source model. Every string property rejects null through ThrowIf.Argument.IsNull and is
 * backed by a field that starts as an empty string. DbId satisfies IDbIdProvider and is the only
 * property here without a data field attribute.
 */
using Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.Spatial.Db
{
    /// <summary>
    /// Hidden (Visible = false) and offered only to the Administrator application; Number is the
    /// one field marked Main = true, while the level and the name stay secondary.
    /// </summary>
    [DataType(Name = "SpatialRoom", Text = SpatialDbLocalizationDictionary.Помещения, Visible = false, Application = [ApplicationTypeEnum.Administrator])]
    public sealed class DbSpatialRoom : IDbIdProvider
    {
        /// <summary>
        /// Уровень
        /// </summary>
        [DataFieldParent(Name = "Level", Text = SpatialDbLocalizationDictionary.Уровень)]
        public DbSpatialLevel Level { get; set; }

        /// <summary>
        /// Номер
        /// </summary>
        [DataFieldPrimitive(Name = "Number", Text = SpatialDbLocalizationDictionary.Номер, Main = true)]
        public string Number
        {
            get => this._number;
            set
            {
                // The guard runs before assignment, so a null throws and leaves the previous
                // number unchanged; an empty string is still accepted.
                ThrowIf.Argument.IsNull(value);
                this._number = value;
            }
        }

        /// <summary>
        /// Имя
        /// </summary>
        [DataFieldPrimitive(Name = "Name", Text = SpatialDbLocalizationDictionary.Имя)]
        public string Name
        {
            get => this._name;
            set
            {
                ThrowIf.Argument.IsNull(value);
                this._name = value;
            }
        }

        /// <summary>
        /// Высота, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Height", Text = SpatialDbLocalizationDictionary.Высота)]
        public double Height { get; set; }

        /// <summary>
        /// Координата X, мм
        /// </summary>
        [DataFieldPrimitive(Name = "X", Text = SpatialDbLocalizationDictionary.КоординатаX)]
        public double X { get; set; }

        /// <summary>
        /// Координата Y, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Y", Text = SpatialDbLocalizationDictionary.КоординатаY)]
        public double Y { get; set; }

        /// <summary>
        /// Поворот (по часовой стрелке, в градусах)
        /// </summary>
        [DataFieldPrimitive(Name = "Rotation", Text = SpatialDbLocalizationDictionary.Поворот)]
        public double Rotation { get; set; }

        /// <summary>
        /// Контур помещения
        /// </summary>
        [DataFieldPrimitive(Name = "Contour", Text = SpatialDbLocalizationDictionary.Контур)]
        public string Contour
        {
            get => this._contour;
            set
            {
                // Only null is rejected; the contour text is neither parsed nor checked here, so
                // any format, including an empty string, is stored as given.
                ThrowIf.Argument.IsNull(value);
                this._contour = value;
            }
        }

        /// <summary>
        /// Таблица территории
        /// </summary>
        [DataFieldPrimitive(Name = "TerritoryTable", Text = SpatialDbLocalizationDictionary.ТаблицаТерритории)]
        public string TerritoryTable
        {
            get => this._territoryTable;
            set
            {
                // TerritoryTable and TerritoryId together identify the territory object, the same
                // table-plus-id pattern DbSpatialLevel uses for its building.
                ThrowIf.Argument.IsNull(value);
                this._territoryTable = value;
            }
        }

        /// <summary>
        /// Id территории
        /// </summary>
        [DataFieldPrimitive(Name = "TerritoryId", Text = SpatialDbLocalizationDictionary.Территория)]
        public int TerritoryId { get; set; }

        /// <summary>
        /// Идентификатор элемента в исходной модели, используется для загрузки из других систем.
        /// </summary>
        [DataFieldPrimitive(Name = "SourceId", Text = SpatialDbLocalizationDictionary.IdВИсходнойМодели)]
        public string SourceId
        {
            get => this._sourceId;
            set
            {
                ThrowIf.Argument.IsNull(value);
                this._sourceId = value;
            }
        }

        /// <summary>
        /// Id объекта в БД
        /// </summary>
        public int DbId { get; set; }

        #region Поля

        /// <summary>
        /// Empty-string defaults keep the getters from returning null on a new instance before any
        /// setter has run.
        /// </summary>
        private string _number = string.Empty;
        private string _name = string.Empty;
        private string _contour = string.Empty;
        private string _territoryTable = string.Empty;
        private string _sourceId = string.Empty;

        #endregion
    }
}
