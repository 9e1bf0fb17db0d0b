/*
 * Describes an access-control device item with a device type, a kind (DbScaType), a free-text kind
 * for OTHER, a used-address count and PoE settings. The kind and its free text are set through
 * SetCategoryChangedValue, and DbCategory builds a backslash-joined category from the kind plus
 * the base category, so changing the kind changes the category. The DbScaTypeIsOther and
 * DeviceHasPoe providers decide when DbOtherScaType and PoePower are shown. The converter moves
 * the legacy SystemTypeOld value onto DeviceType in the same way the annunciator converter does.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    [ItemSerializable]
    [DataType(Name = "OpsSystemControlAccessDevice", Text = (int)ObjectLibOpsLocalizationDictionary.DevSystemControlAccess,
        Category = (int)ObjectLibOpsLocalizationDictionary.Devices,
        ExceptApplication = new[] {ApplicationTypeEnum.OPStation, ApplicationTypeEnum.PassFire4})]
    [DbConverter(typeof(DbOpsSystemControlAccessDeviceConverter))]
    public sealed class DbOpsSystemControlAccessDevice : DbOpsCurrentDevice, IDeviceType, IMultipleAddressDevice, IDbOpsSystemControlAccessDevice, IDbPoeSupportDevice
    {
        // Matches the DbScaType DefaultValue, so a new device is categorised as an entrance
        // checker.
        private OpsScaTypeEnum _dbScaType = OpsScaTypeEnum.ENTRANCE_CHECKER;
        // Starts empty so that DbCategory falls back to the localized all-range text until a
        // custom kind is typed.
        private string _dbOtherScaType = string.Empty;
        // Starts at 1, matching the DefaultValue of UsedAddressCount.
        private int _usedAddressCount = 1;

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        [PropertyOrder(199)]
        [DataFieldParent(Name = nameof(DeviceType), Text = (int)PlatformLocalizationDictionary.Type,
            Category = (int)PlatformLocalizationDictionary.Operational)]
        public DbOpsDeviceType DeviceType { get; set; }

        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.DbScaTypeName, Category = (int)PlatformLocalizationDictionary.Operational,
            DefaultValue = OpsScaTypeEnum.ENTRANCE_CHECKER, AllowFilter = true)]
        public OpsScaTypeEnum DbScaType
        {
            get => _dbScaType;
            // Routes through the base helper instead of a plain assignment, the same path
            // DbOtherScaType uses; both values feed DbCategory.
            set => SetCategoryChangedValue(ref _dbScaType, value);
        }

        // Visible only while DbScaType is OTHER, because that is the only case in which DbCategory
        // reads this text.
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScaTypeIsOther))]
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.OtherScaType,
            Category = (int)PlatformLocalizationDictionary.Operational)]
        public string DbOtherScaType
        {
            get => _dbOtherScaType;
            set => SetCategoryChangedValue(ref _dbOtherScaType, value);
        }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = (int)ObjectLibOpsLocalizationDictionary.UsedAddressCount, Name = nameof(DbOpsSystemControlAccessDevice.UsedAddressCount),
            Category = (int)PlatformLocalizationDictionary.Operational, DefaultValue = 1)]
        public int UsedAddressCount
        {
            get => _usedAddressCount;
            set
            {
                // Same rule as the other devices, written with an early return: -3 stores 1, while
                // 0 and positive values are kept.
                if (value >= 0)
                {
                    _usedAddressCount = value;
                    return;
                }
                _usedAddressCount = 1;
            }
        }

        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = (int)WireCommonLocalizationDictionary.DbIspoeItemName,
            Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics)]
        public bool IsPoE { get; set; }

        // Shown only while IsPoE is true, through the DeviceHasPoe provider.
        [PropertyOrder(307)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DeviceHasPoe))]
        [DataFieldPrimitive(Text = (int)WireCommonLocalizationDictionary.DbPoePowerName,
            Category = (int)ObjectLibOpsLocalizationDictionary.DeviceCharacteristics)]
        public double PoePower { get; set; }

        // Builds a prefix from the kind and appends the base category. For example, OTHER with
        // DbOtherScaType "Gate" and base category "B" yields "Gate\B".
        public override string DbCategory
        {
            get
            {
                var result = string.Empty;

                // A value outside the four cases leaves the prefix empty, so the result begins
                // with the backslash.
                switch (DbScaType)
                {
                    case OpsScaTypeEnum.ENTRANCE_CHECKER:
                        result += ObjectLibOpsLocalizationDictionary.DevScaTypeEntrance.GetLocalizedString();
                        break;
                    case OpsScaTypeEnum.EXIT_CHECKER:
                        result += ObjectLibOpsLocalizationDictionary.DevScaTypeExit.GetLocalizedString();
                        break;
                    case OpsScaTypeEnum.BUTTON_ON_EXIT:
                        result += ObjectLibOpsLocalizationDictionary.DevScaTypeButton.GetLocalizedString();
                        break;
                    case OpsScaTypeEnum.OTHER:
                        // An empty or null custom kind falls back to the localized all-range text,
                        // so OTHER never produces an empty prefix.
                        result += string.IsNullOrEmpty(DbOtherScaType)
                            ? ObjectLibOpsLocalizationDictionary.DbAllRange.GetLocalizedString()
                            : DbOtherScaType;
                        break;
                }
                // '\\' is a single backslash character appended between the prefix and the base
                // category.
                return result + '\\' + base.DbCategory;
            }
        }
    }

    public class DbOpsSystemControlAccessDeviceConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                // Reads dataObject.Object directly, with no IItemObject cast, and skips devices
                // whose legacy type is already NO.
                if (!(dataObject.Object is DbOpsSystemControlAccessDevice dev) || dev.SystemTypeOld == OpsSystemType.NO)
                {
                    continue;
                }

                var deviceType = DbOpsDeviceType.GetTrainTypes(dev.SystemTypeOld, dataTypedSource.DataSource);
                // If no device type matches, the current DeviceType is kept; the legacy value is
                // cleared either way.
                if (deviceType.Count != 0)
                {
                    dev.DeviceType = deviceType.First();
                }
                // Clearing the legacy type before saving makes a second run skip this device.
                dev.SystemTypeOld = OpsSystemType.NO;
                dataObject.SaveObject(dev);
            }
        }

        public int PriorityLevel => 1;
    }
    
    [ShowControlFilter]
    public sealed class DbOpsSystemControlAccessDeviceShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Passes the device type to the base filter, which ties this filter to the access-control
        /// devices.
        /// </summary>
        public DbOpsSystemControlAccessDeviceShowTreeControlFilter() : base(typeof(DbOpsSystemControlAccessDevice)) { }
    }
}
