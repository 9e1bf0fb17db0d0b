/*
 * Backup power supply records keep their behaviour tied to DeviceType. Setting it wraps the
 * assignment in category change notifications. The Category getter then reads the type's string
 * value and puts it in front of the base category. Filters on DeviceType hide the current, voltage
 * and battery fields for types that do not use them. The empty object reference is static, so it
 * is shared by every record of this type. A separate tree control filter class registers the
 * record type for tree display.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using static Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;


namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    /// <summary>
    /// Catalogue record for a backup power supply. Its category path starts with the text of its
    /// supply type.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "DbOpsReservePowerSupply", Text = ObjectLibOpsLocalizationDictionary.РезервныйИсточникПитания, Category = ObjectLibOpsLocalizationDictionary.БД)]
    [DbConverter(typeof(DbTrainIdCreator))]
    public sealed class DbOpsReservePowerSupply : DbOpsDevice, IDbControlDevice, IDbOpsReservePowerSupply
    {
        /// <summary>
        /// There is no initializer, so until DeviceType is assigned this holds the enum's zero
        /// value rather than the attribute's UninterruptedPower default.
        /// </summary>
        DbOpsReservePowerSupplyType _deviceType;

        [PropertyOrder(199)]
        [DataFieldPrimitive(Name = "DeviceType", Text = PlatformLocalizationDictionary.ТипТС, Category = PlatformLocalizationDictionary.Свойства, DefaultValue = DbOpsReservePowerSupplyType.UninterruptedPower)]
        public DbOpsReservePowerSupplyType DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                // This is called before the field changes, so anything reading Category at this
                // point still sees the path built from the old type.
                OnCategoryChanging();
                _deviceType = value;
                // Every assignment raises a category change, even when the value does not change,
                // because the category depends on DeviceType.
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// This hidden field exposes the type as its underlying integer. It is computed on each
        /// read, so it always matches DeviceType.
        /// </summary>
        [DataFieldPrimitive(Visible = false)]
        public int DeviceTypeNum => (int)DeviceType;

        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(DeviceTypeIsNotBox))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ВыходнойТок, Category = PlatformLocalizationDictionary.Свойства)]
        public double RatedOutputCurrent { get; set; }

        [PropertyOrder(202)]
        [DynamicPropertyFilter(typeof(IsShowBatteryCount))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ЕмкостьАкБ, Category = PlatformLocalizationDictionary.Свойства)]
        public double BatteryCapacity { get; set; }

        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(DeviceTypeIsNotBox))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение, Category = PlatformLocalizationDictionary.Свойства)]
        public double OutputVoltage { get; set; }

        /// <summary>
        /// This is true for the enum's zero value as well as for UninterruptedPower, which covers a
        /// record whose DeviceType was never set. The battery fields carry a filter type with the
        /// same name.
        /// </summary>
        [DataFieldPrimitive(Visible = false, Name = "IsShowBatteryCount")]
        public bool IsShowBatteryCount => (int)DeviceType == 0 || DeviceType == DbOpsReservePowerSupplyType.UninterruptedPower;

        /// <summary>
        /// Starting at 1 keeps the initial value consistent with the setter's lower bound.
        /// </summary>
        private int _batteryCount = 1;


        [PropertyOrder(204)]
        [DynamicPropertyFilter(typeof(IsShowBatteryCount))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.Количество, Category = PlatformLocalizationDictionary.Свойства)]
        public int BatteryCount
        {
            get
            {
                return _batteryCount;
            }
            set
            {
                // Values below 1 are stored as 1, so the battery count is at least 1. For example,
                // 0 becomes 1.
                _batteryCount = value < 1 ? 1 : value;
            }
        }

        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.МаксимальныйВыходнойТок, Description = ObjectLibOpsLocalizationDictionary.СУчетомПодключенныхНагрузокИБатарей, Category = ObjectLibOpsLocalizationDictionary.Запросы)]
        public double MaxDutyCurrent { get; set; }

        [PropertyOrder(307)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.МаксимальныйВыходнойТокПриПожаре, Description = ObjectLibOpsLocalizationDictionary.СУчетомВключенногоРелеПожара, Category = ObjectLibOpsLocalizationDictionary.Запросы)]
        public double MaxFireCurrent { get; set; }

        public List<DbOpsLink> DbSlotSockets
        {
            get
            {
                // A new empty list is returned on each access, so adding items to it has no effect
                // on the object.
                return new List<DbOpsLink>();
            }
        }

        /// <summary>
        /// The reference is static, so the last call from any instance replaces it for all
        /// instances.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
        public override IEnumerable<Enum> Images => new List<Enum> { OpsImages.OpsImages.ИсточникПитания };

        /// <summary>
        /// When the type has no string value, only the base category is returned. When the base
        /// category is empty, the type text alone is returned with no trailing separator.
        /// </summary>
        public override string Category
        {
            get
            {
                // GetStringValue supplies the display text for the type. Its result decides
                // whether the type text is used at all or the base category is returned instead.
                var result = ((DbOpsReservePowerSupplyType)DeviceType).GetStringValue();
                if (string.IsNullOrEmpty(result))
                {
                    return base.Category;
                }

                if (!string.IsNullOrEmpty(base.Category))
                {
                    // For example, type text T with base category C gives T\C. The base category
                    // is read again here, so it is evaluated twice per access.
                    result += $@"\{base.Category}";
                }
                return result;
            }
        }
    }

    [ShowControlFilter]
    public sealed class DbOpsReservePowerSupplyShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// The record type is passed to the base filter, which ties this tree filter to
        /// DbOpsReservePowerSupply.
        /// </summary>
        public DbOpsReservePowerSupplyShowTreeControlFilter() : base(typeof(DbOpsReservePowerSupply))
        {
        }
    }
}
