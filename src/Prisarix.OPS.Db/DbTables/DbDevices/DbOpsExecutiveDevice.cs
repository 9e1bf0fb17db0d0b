/*
 * Defines the data object for an executive device that derives from DbOpsCurrentDevice, with its
 * settings exposed as attributed properties that have ordered positions, categories and default
 * values. The selected ExecDevType is the central value. It decides the text that leads the
 * DbCategory tree path and whether passive operation is possible. Through the ExecDevTypeIsOther
 * and ExecDevTypeCanBePassive filters, it also governs the other-type text and the operation mode
 * properties. Stored objects are routed through DbOpsExecutiveDeviceConverter via the DbConverter
 * attribute. One empty-object reference is kept in static state shared by every instance.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using static Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using static Prisarix.OPS.Db.DbTables.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    /// <summary>
    /// Объект данных исполнительного устройства.
    /// </summary>
    [ItemSerializable]
    [DbConverter(typeof(DbOpsExecutiveDeviceConverter))]
    [DataType(Text = ObjectLibOpsLocalizationDictionary.ExecDevDescription, Name = "OpsExecutiveDevice", Category = ObjectLibOpsLocalizationDictionary.OpsExecDev, ExceptApplication = new[]
    {
        ApplicationTypeEnum.ObjectLibEditor
    })]
    public sealed class DbOpsExecutiveDevice : DbOpsCurrentDevice, IDbOpsExecutiveDevice, IDeviceType, IMultipleAddressDevice, IShellable, IDbPoeSupportDevice {


        // Stores the given object in a static property, so the value is shared by every
        // DbOpsExecutiveDevice instance. A later call from any instance replaces it for all of
        // them.
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

		// The setter is private, so SetEmptyObject is the only way to assign this. It stays null
		// until that method has been called at least once.
		public static IDbObject EmptyObjRef {  get; private set; }
        #region Свойства для базы данных
        /// <summary>
        /// Тип объекта.
        /// </summary>
        [PropertyOrder(199)]
        [DataFieldParent(Name = "DeviceType", Text = PlatformLocalizationDictionary.InstalledEquipmentType, Category = PlatformLocalizationDictionary.Parameters)]
        public DbOpsDeviceType DeviceType { get; set; }

        /// <summary>
        /// Тип.
        /// </summary>
        private OpsExecutiveDeviceTypeEnum _dbExecDevType = OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK;
        /// <summary>
        /// Тип.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ExecDevType, Name = "ExecDevType",
                Category = PlatformLocalizationDictionary.Parameters, DefaultValue = OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK, AllowFilter = true)]
        public OpsExecutiveDeviceTypeEnum ExecDevType
        {
            get
            {
                return _dbExecDevType;
            }
            set
            {
                // This goes through the category-aware setter instead of a plain assignment
                // because DbCategory, CanBePassive and IsStandAloneMode are all computed from this
                // value.
                SetCategoryChangedValue(ref _dbExecDevType, value, false);
            }
        }

        /// <summary>
        /// Иное устройство.
        /// </summary>
        private string _dbOtherExecType = string.Empty;

        /// <summary>
        /// Иное устройство.
        /// </summary>
        [DynamicPropertyFilter(typeof(ExecDevTypeIsOther))]
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ExecOtherDevType,
                Category = PlatformLocalizationDictionary.Parameters)]
        public string DbOtherExecType
        {
            get
            {
                return _dbOtherExecType;
            }
            set
            {
                // Only DbCategory reads this text, and only when ExecDevType is OTHER. A null or
                // empty value there falls back to the localized generic "other" label.
                SetCategoryChangedValue(ref _dbOtherExecType, value, false);
            }
        }
        #endregion

        #region CanBePassive
        /// <summary>
        /// Возможна работа в пассивном режиме.
        /// </summary>
        public bool CanBePassive
        {
            get
            {
                // Only DoorCloser counts as able to run passively. Every other value, including
                // OTHER, yields false.
                return (ExecDevType == OpsExecutiveDeviceTypeEnum.DoorCloser);
            }
        }

        /// <summary>
        /// Режим работы (пассивный/активный).
        /// </summary>
        [DynamicPropertyFilter(typeof(ExecDevTypeCanBePassive))]
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.OperationType,
                Category = PlatformLocalizationDictionary.Parameters)]
        public OpsDeviceOperationType OperationType { get; set; }

        /// <summary>
        /// Признак пассивного режима работы исполнительного устройства. Исполнительное
        /// устройство может управляться как с прибора ПКУ, так и независимо от него.
        /// </summary>
        public bool IsStandAloneMode
        {
            get
            {
                // Both conditions must hold, so a stored OperationType is ignored for other types.
                // For example, a TURNSTILE with OperationType Passive still reports false here.
                return (CanBePassive && (OperationType == OpsDeviceOperationType.Passive));
            }
        }
        #endregion

        #region IImagesProvider Members

        /// <summary>
        /// Спистк изображений, определяющих устройство.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get
            {
                // A new single-item list is built on every read. Callers therefore get their own
                // list, and changing it does not affect the device.
                List<Enum> imagesList = new List<Enum>
                {
                    OpsImages.OpsImages.OpsObjectExecutive
                };
                return imagesList;
            }
        }
        #endregion

        #region IMultipleAddressDevice Members

        /// <summary>
        /// Количество адресов, занимаемых устройсвтом.
        /// </summary>
        private int _usedAddressCount = 1;

        /// <summary>
        /// Количество адресов, занимаемых устройсвтом.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.AddressCount, Name = "UsedAddressCount", Category = PlatformLocalizationDictionary.Parameters, DefaultValue = 1)]
        public int UsedAddressCount
        {
            get
            {
                return _usedAddressCount;
            }
            set
            {
                // Negative input is replaced with 1, the field's initial value, while zero is
                // kept. For example, setting -3 stores 1, and setting 0 stores 0.
                if (value < 0)
                {
                    _usedAddressCount = 1;
                }
                else
                {
                    _usedAddressCount = value;
                }
            }
        }
        #endregion        

        #region Сетевые параметры

        /// <summary>
        /// Верхняя граница диапазона напряжений U1<sub>max</sub> в рабочем режиме
        /// 200-ого шлейфа питания.
        /// </summary>
        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(IsNotTrainSupply))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.Voltage200RangeUpper, Category = ObjectLibOpsLocalizationDictionary.NetworkExecDevParameters, DefaultValue = 240)]
        public double Voltage200RangeUpper { get; set; }

        /// <summary>
        /// Нижняя граница диапазона напряжений U1<sub>min</sub> в рабочем режиме
        /// 220-ого шлейфа питания.
        /// </summary>
        [PropertyOrder(303)]
        [DynamicPropertyFilter(typeof(IsNotTrainSupply))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.Voltage220RangeLower, Category = ObjectLibOpsLocalizationDictionary.NetworkExecDevParameters, DefaultValue = 210)]
        public double Voltage220RangeLower { get; set; }

        /// <summary>
        /// Поддержка технологии PoE.
        /// </summary>
        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PoeSupport, Category = ObjectLibOpsLocalizationDictionary.NetworkExecDevParameters)]
        public bool IsPoE { get; set; }

        /// <summary>
        /// Мощность при работе по технологии PoE, Вт.
        /// </summary>
        [PropertyOrder(307)]
        [DynamicPropertyFilter(typeof(DeviceHasPoe))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PoePower, Category = ObjectLibOpsLocalizationDictionary.NetworkExecDevParameters)]
        public double PoePower { get; set; }
        #endregion

        #region WPF Свойства

        /// <summary>
        /// Категория для древовидного представления.
        /// </summary>
        public override string DbCategory
        {
            get
            {
                // The result is "<type text>\<base category>". For example, ELECTRICAL_LOCK over a
                // base category "B" gives the localized lock name, a backslash, then "B". The type
                // name becomes the level above the inherited category.
                string devTypeStr = string.Empty;
                switch (ExecDevType)
                {
                    case OpsExecutiveDeviceTypeEnum.TURNSTILE:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Turnstile);
                        break;
                    case OpsExecutiveDeviceTypeEnum.BARRIER:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Barrier);
                        break;
                    case OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.ElectricLock);
                        break;
                    case OpsExecutiveDeviceTypeEnum.DoorCloser:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.DoorCloser);
                        break;
                    case OpsExecutiveDeviceTypeEnum.LIFT_SINKING_DEVICE:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.LiftSinkingDeviceUrShort);
                        break;
                    case OpsExecutiveDeviceTypeEnum.WATER_OR_GAS_SUPPLY_DEVICE:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.WaterOrGasSupplyDeviceShort);
                        break;
                    case OpsExecutiveDeviceTypeEnum.VALVE:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.FirstLevelValve);
                        break;
                    case OpsExecutiveDeviceTypeEnum.VALVE_FIRESTOP:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.FirestopValve);
                        break;
                    case OpsExecutiveDeviceTypeEnum.VALVE_BACK:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.BackValve);
                        break;
                    case OpsExecutiveDeviceTypeEnum.DRIVE:
                        devTypeStr = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Drive);
                        break;
                    case OpsExecutiveDeviceTypeEnum.OTHER:
                        // For OTHER, user-entered text takes priority over the generic localized
                        // label.
                        if (!string.IsNullOrEmpty(DbOtherExecType))
                        {
                            devTypeStr += DbOtherExecType;
                        }
                        else
                        {
                            devTypeStr += LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Other);
                        }
                        break;
                    // A type not listed above leaves the prefix empty, so the result begins with
                    // the backslash followed by the base category.
                    default:
                        break;
                };

                // The backslash separates tree levels, and base.DbCategory supplies everything
                // below the device type.
                return devTypeStr + "\\" + base.DbCategory;
            }
        }
        #endregion
    }
}
