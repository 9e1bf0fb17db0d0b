using Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.Spatial.Db
{
    /// <summary>
    /// БД-объект местоположения объекта в пространстве.
    /// </summary>
    [DataType(Name = "SpatialPlace", Text = SpatialDbLocalizationDictionary.МестаОбъектов, Visible = false, Application = [ApplicationTypeEnum.Administrator])]
    public sealed class DbSpatialPlace : IDbIdProvider
    {
        /// <summary>
        /// Таблица объекта
        /// </summary>
        [DataFieldPrimitive(Name = "ObjectTable", Text = SpatialDbLocalizationDictionary.ТаблицаОбъекта)]
        public string ObjectTable
        {
            // BuildingTable and BuildingId only name the source object together. BuildingId alone
            // does not say which table it belongs to.
            get => this._objectTable;
            set
            {
                // The table name must be non-null. A place is identified by ObjectTable plus
                // ObjectId, and ObjectPart when it is used.
                ThrowIf.Argument.IsNull(value);
                this._objectTable = value;
            }
        }

        /// <summary>
        /// Id объекта
        /// </summary>
        [DataFieldPrimitive(Name = "ObjectId", Text = SpatialDbLocalizationDictionary.Объект, Main = true)]
        public int ObjectId { get; set; }

        /// <summary>
        /// Часть объекта
        /// </summary>
        [DataFieldPrimitive(Name = "ObjectPart", Text = SpatialDbLocalizationDictionary.ЧастьОбъекта)]
        public int ObjectPart { get; set; }

        /// <summary>
        /// Уровень
        /// </summary>
        [DataFieldParent(Name = "Level", Text = SpatialDbLocalizationDictionary.Уровень)]
        public DbSpatialLevel Level { get; set; }

        /// <summary>
        /// Координата X объекта на уровне, мм
        /// </summary>
        [DataFieldPrimitive(Name = "X", Text = SpatialDbLocalizationDictionary.КоординатаX)]
        public double X { get; set; }

        /// <summary>
        /// Координата Y объекта на уровне, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Y", Text = SpatialDbLocalizationDictionary.КоординатаY)]
        public double Y { get; set; }

        /// <summary>
        /// Высота установки объекта на уровне, мм
        /// </summary>
        [DataFieldPrimitive(Name = "Height", Text = SpatialDbLocalizationDictionary.ВысотаУстановки)]
        public double Height { get; set; }

        /// <summary>
        /// Поворот объекта (по часовой стрелке, в градусах)
        /// </summary>
        [DataFieldPrimitive(Name = "Rotation", Text = SpatialDbLocalizationDictionary.Поворот)]
        public double Rotation { get; set; }

        /// <summary>
        /// УГО места на уровне
        /// </summary>
        [DataFieldPrimitive(Name = "Sign", Text = SpatialDbLocalizationDictionary.УГО)]
        public string Sign
        {
            // Sign holds the symbol drawn at this place. Null is refused, so "no symbol" is kept
            // as an empty string.
            get => this._sign;
            set
            {
                ThrowIf.Argument.IsNull(value);
                this._sign = value;
            }
        }

        /// <summary>
        /// Id объекта в БД
        /// </summary>
        public int DbId { get; set; }

        #region Поля

        /// <summary>
        /// Both string fields start as empty strings, so the getters never return null even before
        /// any value is assigned.
        /// </summary>
        private string _objectTable = string.Empty;
        private string _sign = string.Empty;

        #endregion
    }
}
