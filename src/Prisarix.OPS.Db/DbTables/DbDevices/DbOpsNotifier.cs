/*
 * Defines the notifier device record for the data layer, along with a stored-data converter, a
 * default-graphic compatibility rule and a tree-view filter type. Most numeric setters silently
 * ignore out-of-range input and keep the last accepted value rather than throwing. NotifierType
 * decides which values are computed (IsSoundNotifier, NoiseLevel, DbCategory), and the filter
 * types named in its attributes decide which properties are shown. Outside serialization, setting
 * DeviceType copies a FIRE or SECURITY system type into NotifierSystemType. The converter turns
 * the legacy SystemTypeOld value into a DeviceType, resets SystemTypeOld to NO and saves each
 * notifier back to its item.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Graphic.Db;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using static Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    [ItemSerializable]
    [DbConverter(typeof(DbOpsNotifierConverter))]
    [DataType(Name = "OpsNotifier", Text = ObjectLibOpsLocalizationDictionary.Oповеститель, Category = ObjectLibOpsLocalizationDictionary.Устройства, ExceptApplication = new[] { Prisarix.Studio.ApplicationTypeEnum.Wire, Prisarix.Studio.ApplicationTypeEnum.Down })]
    public sealed class DbOpsNotifier : DbOpsCurrentDevice, IDbOpsNotifier, IDbPoeSupportDevice
    {
        // A new notifier starts as Sound, so IsSoundNotifier is true and DbCategory uses the Sound
        // prefix until the type is changed.
        private OpsNotifierTypeEnum _notifierType = OpsNotifierTypeEnum.Sound;
        private string _dbOtherName = string.Empty;
        private DbOpsDeviceType _deviceType;
        // Starts at 1 to match the attribute default; the setter below replaces negative values
        // with 1.
        private int _usedAddressCount = 1;
        // The target is static, so every DbOpsNotifier instance shares one reference, and the most
        // recent call replaces it.
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }


        [PropertyOrder(199)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ТипПоезда, Name = "TrainType", Category = PlatformLocalizationDictionary.Свойства)]
        public DbOpsDeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                // The field is stored before any check, so deserialization restores the value
                // without the derivation below.
                _deviceType = value;
                // While the data layer is serializing, the system type is not derived, so a stored
                // NotifierSystemType is not overwritten by a value computed from the device type.
                if (IsDbSerialization)
                {
                    return;
                }

                // Clearing the device type leaves NotifierSystemType as it was.
                if (_deviceType == null)
                {
                    return;
                }

                // Only FIRE and SECURITY are mapped. Any other system type leaves
                // NotifierSystemType unchanged.
                if (_deviceType.SystemType == OpsSystemType.FIRE)
                {
                    NotifierSystemType = OpsNotifierSystemTypeEnum.FIRE;
                    return;
                }

                if (_deviceType.SystemType == OpsSystemType.SECURITY)
                {
                    NotifierSystemType = OpsNotifierSystemTypeEnum.SECURITY;
                }
            }
        }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.Тип,
            Category = PlatformLocalizationDictionary.Свойства, DefaultValue = OpsNotifierTypeEnum.Sound, AllowFilter = true)]
        public OpsNotifierTypeEnum NotifierType
        {
            get
            {
                return _notifierType;
            }
            set
            {
                // NotifierType and DbOtherName are the two values DbCategory reads from this
                // class, and both are set through SetCategoryChangedValue.
                SetCategoryChangedValue(ref _notifierType, value);
            }
        }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.СистемаПослеПодключения, Category = PlatformLocalizationDictionary.Свойства, DefaultValue = OpsNotifierSystemTypeEnum.FIRE)]
        public OpsNotifierSystemTypeEnum NotifierSystemType { get; set; }

        [DynamicPropertyFilter(typeof(NotifierTypeIsOther))]
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.Тип, Category = PlatformLocalizationDictionary.Свойства)]
        public string DbOtherName
        {
            get
            {
                return _dbOtherName;
            }
            set
            {
                SetCategoryChangedValue(ref _dbOtherName, value);
            }
        }

        // True for Sound, Voice and Combined; false for Light, Pointer and Other. Any other enum
        // value, such as an undefined integer cast to the enum, throws
        // ArgumentOutOfRangeException.
        public bool IsSoundNotifier
        {
            get
            {
                switch (NotifierType)
                {
                    case OpsNotifierTypeEnum.Sound:
                    case OpsNotifierTypeEnum.Voice:
                    case OpsNotifierTypeEnum.Combined:
                        return true;
                    case OpsNotifierTypeEnum.Light:
                    case OpsNotifierTypeEnum.Pointer:
                    case OpsNotifierTypeEnum.Other:
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ИзолятораКЗ, Category = PlatformLocalizationDictionary.Свойства)]
        public bool HasKzIsolationDevice { get; set; }

        [PropertyOrder(205)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ЗанимаемыхАдресов, Name = "UsedAddressCount", Category = PlatformLocalizationDictionary.Свойства, DefaultValue = 1)]
        public int UsedAddressCount
        {
            get
            {
                return _usedAddressCount;
            }
            set
            {
                // Only negative input is replaced, so -3 is stored as 1 while 0 is kept as 0.
                _usedAddressCount = value < 0 ? 1 : value;
            }
        }

        // The default of 90 matches the DefaultValue attribute on ConeAngle.
        private double _coneAngle = 90;

        // Shown only for the types accepted by NotifierTypeIsSoundOrVoiceOrCombined.
        [PropertyOrder(208)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsSoundOrVoiceOrCombined))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УглыНаправленности, Description = ObjectLibOpsLocalizationDictionary.УглыНаправленностиОписание, Category = PlatformLocalizationDictionary.Свойства, DefaultValue = 90)]
        public double ConeAngle
        {
            get
            {
                return _coneAngle;
            }
            set
            {
                // Values outside 1..360 are dropped without error. On a new object, setting 0 or
                // 400 leaves the angle at 90, while 1 and 360 are accepted.
                if (value < 1 || value > 360)
                {
                    return;
                }
                _coneAngle = value;

            }
        }

        [PropertyOrder(220)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsSoundOrVoiceOrCombined))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.NotifierDirectionality, Category = PlatformLocalizationDictionary.Свойства, DefaultValue = NotifierDirectionality.Unidirectional)]
        public NotifierDirectionality NotifierDirectionality { get; set; } = NotifierDirectionality.Unidirectional;

        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ТипКрепления,
            Category = PlatformLocalizationDictionary.Свойства, DefaultValue = OpsNotifierMountType.CEILING)]
        public OpsNotifierMountType MountType { get; set; } = OpsNotifierMountType.CEILING;

        private double _power;

        // This and the per-frequency sound levels below are shown only for the types accepted by
        // NotifierTypeIsVoice.
        [PropertyOrder(290)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Потребление, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double Power
        {
            get
            {
                return _power;
            }
            set
            {
                // A negative value is ignored and the previous power is kept. Zero is accepted,
                // and NoiseLevel then returns 0 for a Voice notifier.
                if (value >= 0)
                {
                    _power = value;
                }

            }
        }

        private double _minPower;
        [PropertyOrder(291)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.МинимальноеПотребление, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double MinPower
        {
            get
            {
                // The cap applies when the value is read; the stored value is not changed. With
                // _minPower 5 and Power 3 this returns 3, and raising Power to 10 makes it return
                // 5 again.
                return _minPower > Power ? Power : _minPower;
            }
            set
            {
                if (value >= 0)
                {
                    _minPower = value;
                }

            }
        }


        private double _soundLevel500;

        [PropertyOrder(292)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука500, Description = ObjectLibOpsLocalizationDictionary.НормируемыйСовместноУровнемЗвука , Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double SoundLevel500
        {
            get
            {
                return _soundLevel500;
            }
            set
            {
                if (value >= 0)
                {
                    _soundLevel500 = value;
                }

            }
        }

        private double _soundLevel;

        [PropertyOrder(293)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double SoundLevel
        {
            get
            {
                return _soundLevel;
            }
            set
            {
                if (value >= 0)
                {
                    _soundLevel = value;
                }

            }
        }

        private double _soundLevel2000;

        [PropertyOrder(294)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука2000, Description = ObjectLibOpsLocalizationDictionary.НормируемыйСовместноУровнемЗвука, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double SoundLevel2000
        {
            get
            {
                return _soundLevel2000;
            }
            set
            {
                if (value >= 0)
                {
                    _soundLevel2000 = value;
                }

            }
        }

        private double _soundLevel4000;

        [PropertyOrder(295)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsVoice))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука4000, Description = ObjectLibOpsLocalizationDictionary.НормируемыйСовместноУровнемЗвука, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double SoundLevel4000
        {
            get
            {
                return _soundLevel4000;
            }
            set
            {
                if (value >= 0)
                {
                    _soundLevel4000 = value;
                }
            }
        }

        private double _maxSoundLevel;
        // Unlike the per-frequency levels, this value is shown for the types accepted by
        // NotifierTypeIsSoundOrCombined. NoiseLevel reports it for every type except Voice.
        [PropertyOrder(292)]
        [DynamicPropertyFilter(typeof(NotifierTypeIsSoundOrCombined))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 0)]
        public double MaxSoundLevel
        {
            get
            {
                return _maxSoundLevel;
            }
            set
            {
                if (value >= 0)
                {
                    _maxSoundLevel = value;
                }
            }
        }

        // For Voice, the result is SoundLevel plus 10·log10(Power). For example, SoundLevel 80
        // with Power 4 gives 80 + 6.0206 = 86.02, and Power 0.5 gives 76.99. Every other type
        // returns MaxSoundLevel rounded to two decimals.
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.УровеньЗвука)]
        public double NoiseLevel
        {
            get
            {
                if (NotifierType == OpsNotifierTypeEnum.Voice)
                {
                    // This guard keeps Math.Log10 from being called on zero, where it would return
                    // negative infinity.
                    if (Power <= 0)
                    {
                        return 0;
                    }

                    var calcVal = SoundLevel + (10 * (Math.Log10(Power)));
                    // A negative sum is clamped to 0. For example, SoundLevel 0 with Power 0.5
                    // gives about -3.01 and returns 0.
                    return calcVal >= 0 ? Math.Round(calcVal, 2) : 0;
                }

                return Math.Round(MaxSoundLevel, 2);
            }
        }

        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ВерхнееGpasп, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 240)]
        public double Voltage200RangeUpper { get; set; }

        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.НижнееGpasп, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = 210)]
        public double Voltage220RangeLower { get; set; }


        // The category path is a localized type prefix followed by the base category. For Other,
        // the prefix is the user-entered DbOtherName, or the localized "unknown" text when that
        // name is null or empty.
        public override string DbCategory
        {
            get
            {
                var prefix = string.Empty;
                switch (NotifierType)
                {
                    case OpsNotifierTypeEnum.Light:
                        prefix += ObjectLibOpsLocalizationDictionary.Свет.GetLocalizedString();
                        break;
                    case OpsNotifierTypeEnum.Sound:
                        prefix += ObjectLibOpsLocalizationDictionary.Звук.GetLocalizedString();
                        break;
                    case OpsNotifierTypeEnum.Voice:
                        prefix += ObjectLibOpsLocalizationDictionary.Голос.GetLocalizedString();
                        break;
                    case OpsNotifierTypeEnum.Combined:
                        prefix += ObjectLibOpsLocalizationDictionary.Комбинированный.GetLocalizedString();
                        break;
                    case OpsNotifierTypeEnum.Pointer:
                        prefix += ObjectLibOpsLocalizationDictionary.Указатель.GetLocalizedString();
                        break;
                    case OpsNotifierTypeEnum.Other:
                        // For example, Other with DbOtherName "Siren" produces "Siren\" followed
                        // by the base category.
                        prefix += string.IsNullOrEmpty(DbOtherName) ? WireCommonLocalizationDictionary.Неизвестно.GetLocalizedString() : DbOtherName;
                        break;
                    default:
                        // Reached only for an enum value outside the six listed cases, so the
                        // category is never built with an empty prefix.
                        throw new Exception("Unknown notifier type");
                }
                // The escaped backslash joins the prefix and the base category into one path
                // string.
                return $"{prefix}\\{base.DbCategory}";
            }
        }

        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ПрерываниеЦепи, Category = ObjectLibOpsLocalizationDictionary.Запросы, DefaultValue = false)]
        public override bool TrainSupply { get; set; }

        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PoE_IsDevicePoe, Category = ObjectLibOpsLocalizationDictionary.Запросы)]
        public bool IsPoE { get; set; }

        [PropertyOrder(307)]
        [DynamicPropertyFilter(typeof(DeviceHasPoe))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PoE_DevicePower, Category = ObjectLibOpsLocalizationDictionary.Запросы)]
        public double PoePower { get; set; }

        // Each read builds a new list holding a single image value.
        public override IEnumerable<Enum> Images => new List<Enum> { OpsImages.OpsImages.ЗонныйПроектКорпус };
    }

    /// <summary>
    /// Converts stored notifiers that still carry a legacy SystemTypeOld value. Objects already
    /// marked NO are skipped, so running the conversion again changes nothing.
    /// </summary>
    public class DbOpsNotifierConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var item in dataTypedSource.DataObjects)
            {
                // Items whose object is not a DbOpsNotifier are passed over unchanged.
                if (((IItemObject)item).Object is not DbOpsNotifier dbOpsNotifier)
                {
                    continue;
                }

                if (dbOpsNotifier.SystemTypeOld == OpsSystemType.NO)
                {
                    continue;
                }

                // Looks up device types in the data source that match the legacy system type.
                var types = DbOpsDeviceType.GetTrainTypes(dbOpsNotifier.SystemTypeOld, dataTypedSource.DataSource);
                // When no type matches, DeviceType keeps its current value, but the object is
                // still marked converted and saved below.
                if (types.Count != 0)
                {
                    // Takes the first match when several exist. Through the DeviceType setter,
                    // this can also update NotifierSystemType when IsDbSerialization is false.
                    dbOpsNotifier.DeviceType = types.First();
                }

                // Resetting to NO marks the object as converted. The modified object is then
                // written back through its item, because changing the object alone is not saved.
                dbOpsNotifier.SystemTypeOld = OpsSystemType.NO;
                ((IItemObject)item).SaveObject(dbOpsNotifier);
            }
        }

        public int PriorityLevel => 1;
    }

    [DbDefaultGraphicStrategy(typeof(DbOpsNotifier))]
    public sealed class DbOpsNotifierDefaultGraphicProvider : FullCompatibilityDefaultGraphicStrategy<DbOpsNotifier>
    {
        /// <summary>
        /// Two notifiers are compatible only when both exist and share a MountType. All other
        /// properties, including NotifierType, are not compared.
        /// </summary>
        protected override bool IsCompatible(DbOpsNotifier srcObj, DbOpsNotifier defObj)
        {
            if (srcObj == null || defObj == null)
            {
                return false;
            }

            return srcObj.MountType == defObj.MountType;
        }
    }

    [ShowControlFilter]
    public sealed class DbOpsNotifierShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Registers the filter for the DbOpsNotifier type by passing that type to the base
        /// constructor.
        /// </summary>
        public DbOpsNotifierShowTreeControlFilter() : base(typeof(DbOpsNotifier))
        {
        }
    }
}
