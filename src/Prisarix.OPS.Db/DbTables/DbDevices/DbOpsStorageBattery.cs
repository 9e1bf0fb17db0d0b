/*
 * Describes a storage battery item with rated output current, capacity, output voltage, mass and
 * three dimensions. The PropertyOrder values set the display order: characteristics at 201–203,
 * mass at 204, and dimensions at 400–402 under their own category. All of the values are plain
 * auto-properties with no range checks. A static reference holds the empty object passed to
 * SetEmptyObject.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    [ItemSerializable]
    [DataType(Name = nameof(DbOpsStorageBattery), Text = (int)ObjectLibOpsLocalizationDictionary.DbOpsStorageBattery,
        Category = (int)ObjectLibOpsLocalizationDictionary.DevBattery)]
    public sealed class DbOpsStorageBattery : DbAcadDbData
    {
        #region Характеристики

        /// <summary>
        /// Any double is stored as given, including zero or negative values; none of these
        /// characteristics are validated here.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.DbOpsStorageBatteryRatedOutputCurrent, Category = (int)PlatformLocalizationDictionary.Operational)]
        public double RatedOutputCurrent { get; set; }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.DbOpsStorageBatteryCapacity, Category = (int)PlatformLocalizationDictionary.Operational)]
        public double Capacity { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = (int)WireCommonLocalizationDictionary.DbOutputVoltage, Category = (int)PlatformLocalizationDictionary.Operational)]
        public double OutputVoltage { get; set; }

        #endregion

        #region Общее

        /// <summary>
        /// Mass overrides a base member as a string, so it is stored as text and not parsed into a
        /// number.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = (int)PlatformLocalizationDictionary.Mass, Category = (int)PlatformLocalizationDictionary.General)]
        public override string Mass { get; set; }

        #endregion

        #region Размеры

        /// <summary>
        /// The three dimensions share the DimensionsAndWeight category and start at order 400,
        /// which places them after the operational and general groups.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = (int)PlatformLocalizationDictionary.Height, Category = (int)PlatformLocalizationDictionary.DimensionsAndWeight)]
        public double DbHeight { get; set; }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = (int)PlatformLocalizationDictionary.Width, Category = (int)PlatformLocalizationDictionary.DimensionsAndWeight)]
        public double DbWidth { get; set; }

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = (int)PlatformLocalizationDictionary.Depth, Category = (int)PlatformLocalizationDictionary.DimensionsAndWeight)]
        public double DbDepth { get; set; }
        #endregion
        /// <summary>
        /// Stores into a static property, so all batteries share one empty-object reference and
        /// each call replaces it.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
    }
}
