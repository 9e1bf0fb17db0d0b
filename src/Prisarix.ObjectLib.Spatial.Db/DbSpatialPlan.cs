using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.Spatial.Db
{
    /// <summary>
    /// Record linking one drawing sheet (PaperId) to a level as its floor plan. BaseX and BaseY
    /// place the sheet's base point in millimetres, and Rotation turns it clockwise in degrees.
    /// Like the other records, it is visible only to the administrator application.
    /// </summary>
    [DataType(Name = "SpatialPlan", Text = SpatialDbLocalizationDictionary.Планы, Visible = false, Application = [ApplicationTypeEnum.Administrator])]
    public sealed class DbSpatialPlan : IDbIdProvider
    {
        /// <summary>
        /// Id листа, выбранного в качестве плана
        /// </summary>
        [DataFieldPrimitive(Name = "PaperId", Text = SpatialDbLocalizationDictionary.Лист, Main = true)]
        public int PaperId { get; set; }

        /// <summary>
        /// Уровень
        /// </summary>
        [DataFieldParent(Name = "Level", Text = SpatialDbLocalizationDictionary.Уровень)]
        public DbSpatialLevel Level { get; set; }

        /// <summary>
        /// Координата X базовой точки листа, мм
        /// </summary>
        [DataFieldPrimitive(Name = "BaseX", Text = SpatialDbLocalizationDictionary.БазаX)]
        public double BaseX { get; set; }

        /// <summary>
        /// Координата Y базовой точки листа, мм
        /// </summary>
        [DataFieldPrimitive(Name = "BaseY", Text = SpatialDbLocalizationDictionary.БазаY)]
        public double BaseY { get; set; }

        /// <summary>
        /// Поворот листа (по часовой стрелке, в градусах)
        /// </summary>
        [DataFieldPrimitive(Name = "Rotation", Text = SpatialDbLocalizationDictionary.Поворот)]
        public double Rotation { get; set; }

        /// <summary>
        /// Количество единиц в 1 мм
        /// </summary>
        [DataFieldPrimitive(Name = "UnitsPerMm", Text = SpatialDbLocalizationDictionary.ЕдиницНаМм, DefaultValue = 1.0)]
        public double UnitsPerMm { get; set; } = 1.0;

        /// <summary>
        /// Id объекта в БД
        /// </summary>
        public int DbId { get; set; }
    }
}
