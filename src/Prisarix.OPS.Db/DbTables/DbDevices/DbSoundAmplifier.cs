/*
 * Describes a sound amplifier as a DbScsPanel item with nominal output power, maximum consumed
 * power, two voltage ranges and a consumed current. The type lists OPStation and PassFire4 as
 * excepted applications and attaches DbTrainIdCreator through the DbConverter attribute. A
 * separate filter class registers the type for tree display. A static empty-object reference is
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    /// <summary>
    /// Both voltage ranges default to 9 for the lower bound and 30 for the upper bound. The bounds
    /// are independent auto-properties, so any pair of values is stored exactly as given.
    /// </summary>
    [ItemSerializable]
    [DataType(Text = (int)ObjectLibOpsLocalizationDictionary.DevSoundAmplifier, Category = (int)ObjectLibOpsLocalizationDictionary.ScsDevice,
        ExceptApplication = new[] { ApplicationTypeEnum.OPStation, ApplicationTypeEnum.PassFire4})]
    [DbConverter(typeof(DbTrainIdCreator))]
    public sealed class DbOpsSoundAmplifier : DbScsPanel
    {
        /// <summary>
        /// Номинальная выходная мощность PNOM
        /// </summary>
        [PropertyOrder(298)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.PWMNameProperty, Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics)]
        public double PnomOut { get; set; }

        /// <summary>
        /// Максимальная потребляемая мощность PМАКС
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.PMAXConsumed, Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics)]
        public double PMaxConsumed { get; set; }

        /// <summary>
        /// Не больше, U В (PAS2)
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UBMore,
        Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics, DefaultValue = 30)]
        public double VoltageRangeUpper { get; set; }

        /// <summary>
        /// Не меньше, U В (PAS2)
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UBLess, Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics, DefaultValue = 9)]
        public double VoltageRangeLower { get; set; }

        /// <summary>
        /// Не больше, U В (PAS2)
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UBMoreFor220,
            Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics, DefaultValue = 30)]
        public double VoltageRange220Upper { get; set; }

        /// <summary>
        /// Не меньше, U В (PAS2)
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UBLessFor220, Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics, DefaultValue = 9)]
        public double VoltageRange220Lower { get; set; }

        /// <summary>
        /// Ресурс распределительного блока U В (PAS2)
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.IMAXConsumed,
            Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics)]
        public double IConsumed { get; set; }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The reference is static, so the most recent call sets it for every amplifier.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
        // A new single-image list is created on every read of the expression-bodied property.
        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.VacuumTube };
    }

    [ShowControlFilter]
    public sealed class DbOpsSoundAmplifierShowTreeControl : ShowTreeControlFilter
    {
        /// <summary>
        /// Passes the amplifier type to the base filter, which ties this filter to that one data
        /// type.
        /// </summary>
        public DbOpsSoundAmplifierShowTreeControl() : base(typeof(DbOpsSoundAmplifier))
        { }
    }
}
