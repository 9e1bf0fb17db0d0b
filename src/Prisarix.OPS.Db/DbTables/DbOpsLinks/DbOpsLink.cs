/*
 * Describes one link slot of a device as a database item whose kind (bus, interface, port, I/O
 * channel or power) is held in LinkType and drives the item's category path, its socket type and
 * which properties are shown. Property setters enforce the value rules themselves: negative counts
 * and ranges are ignored, and range ends are checked against each other except while
 * IsDbSerialization is set. For directional channels, changing the channel type, purpose or signal
 * class rebuilds DbName, but only while the name is empty or still equals the name composed from
 * the previous values. Compatible device types are kept as DbDeviceTypeKitItem children, added
 * through a context-menu command that offers only types not already attached. DbOpsLinkConverter
 * migrates records that still carry a legacy system type into those children or into an
 * interface-derived name, then clears the legacy value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

using static Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks
{
    using static PlatformLocalizationDictionary;

    /// <summary>
    ///     [Ru]: Интерфейс линии устройства поезда
    ///     [En]: Train device interface
    /// </summary>
    [ItemSerializable]
    [DbConverter(typeof(DbOpsLinkConverter))]
    [DataType(Name = "OpsSlotSocket", Text = ObjLinkName, Category = ObjLinkCategory)]
    public sealed class DbOpsLink : DbKit, INotSpecExtraEquipment, IDbOpsLink
    {
        #region static

        /// <summary>
        /// Static, so it is shared by every DbOpsLink; whichever instance last received
        /// SetEmptyObject determines its value for all of them.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #endregion

        #region const

        /// <summary>
        ///     [Ru]: Начало диапазона аннунциаторов при автоматическом распределении адресов
        ///     [En]: Start of range of annunciators in automatically distribute addresses
        /// </summary>
        private int _rangeAnnStart = 1;

        /// <summary>
        ///     [Ru]: Конец диапазона аннунциаторов при автоматическом распределении адресов
        ///     [En]: End of range of annunciators in automatically distribute addresses
        /// </summary>
        private int _rangeAnnEnd = 99;

        /// <summary>
        ///     [Ru]: Начало диапазона устройств при автоматическом распределении адресов
        ///     [En]: Start of range of devices in automatically distribute addresses
        /// </summary>
        private int _rangeAddressDevStart = 1;

        /// <summary>
        ///     [Ru]: Конец диапазона устройств при автоматическом распределении адресов
        ///     [En]: End of range of devices in automatically distribute addresses
        /// </summary>
        private int _rangeAddressDevEnd = 99;

        /// <summary>
        ///     [Ru]: Количество адресов, которое позволяет занять интерфейс по типу адресации
        ///     [En]: The number of addresses that allows the interface by type of addressing
        /// </summary>
        private int _addressCount = 128;

        #region Field OpsLink

        /// <summary>
        ///     [Ru]: Имя объекта базы
        ///     [En]: The name of the database object
        /// </summary>
        private string _dbName;

        /// <summary>
        ///     [Ru]: Тип линии
        ///     [En]: Type line
        /// </summary>
        private OpsLinkTypeEnum _linkType;

        /// <summary>
        ///     [Ru]: Тип подключения
        ///     [En]: Connection type
        /// </summary>
        private OpsSlotSocketConnectionType _connectionType;

        /// <summary>
        ///     [Ru]: Назначение шины
        ///     [En]: Purpose of bus
        /// </summary>
        private OpsTrainPurpose _busPurpose;

        /// <summary>
        ///     [Ru]: Сквозная адресация
        ///     [En]: Through addressing
        /// </summary>
        [PropertyOrder(104)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLine))]
        [DataFieldPrimitive(Name = "ThroughAddressing", Text = LabelThroughAddressing, DefaultValue = true, Category = DbCategoryBus)]
        public bool ThroughAddressing { get; set; } = true;

        #endregion

        #region Field IoChannel

        /// <summary>
        ///     [Ru]: Тип канала
        ///     [En]: Channel type
        /// </summary>
        private IoChannelType _ioChannelType;
        
        /// <summary>
        ///     [Ru]: Класс сигнала
        ///     [En]: Signal class
        /// </summary>
        private string _ioSignalType = string.Empty;

        #endregion

        #region Field Power

        /// <summary>
        ///     [Ru]: Тип силовой линии
        ///     [En]: Type of power line
        /// </summary>
        private ElLinkTypeEnum _elLinkType;

        /// <summary>
        ///     [Ru]: Расчетный ток
        ///     [En]: Estimated current
        /// </summary>
        [PropertyOrder(300)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusOrPower))]
        [DataFieldPrimitive(Text = TextCurrent, Category = DbCategoryAno, DefaultValue = 0)]
        public double Current { get; set; }

        /// <summary>
        ///     [Ru]: Расчётное напряжение
        ///     [En]: Estimated voltage
        /// </summary>
        [PropertyOrder(301)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusOrPower))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.LabelVoltage, Category = DbCategoryAno, DefaultValue = 0)]
        public double Voltage { get; set; }

        /// <summary>
        ///     [Ru]: Тип силовой линии
        ///     [En]: Тype of power lines
        /// </summary>
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsPower))]
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = LabelPowerLink, Category = DbCategoryMain)]
        public ElLinkTypeEnum ElLinkType
        {
            get => _elLinkType;
            // Category reads ElLinkType to build the power sub-path, so this setter uses the same
            // SetCategoryChangedValue helper that LinkType uses instead of a plain assignment.
            set => SetCategoryChangedValue(ref _elLinkType, value);
        }

        /// <summary>
        /// Hidden from the grid and persisted under the field name "TrainVoltage" rather than the
        /// property name, with a default of 30.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = LabelVoltageRangeUpper, Category = DbCategoryAno, DefaultValue = 30, Name = "TrainVoltage", Visible = false)]
        public double VoltageRangeUpper { get; set; }

        /// <summary>
        /// Hidden companion to VoltageRangeUpper with a default of 9; nothing in this class checks
        /// how the two relate.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = LabelVoltageRangeLower, Category = DbCategoryAno, DefaultValue = 9, Visible = false)]
        public double VoltageRangeLower { get; set; }

        #endregion

        #region Old fields

        /// <summary>
        /// Legacy value persisted as "SystemType". DbOpsLinkConverter treats NO as "nothing to
        /// migrate" and resets the value to NO once a record has been converted.
        /// </summary>
        [PropertyOrder(100 + 8)]
        [DataFieldPrimitive(Name = "SystemType", DefaultValue = OpsSystemType.NO, Visible = false)]
        public OpsSystemType SystemTypeOld { get; set; } = OpsSystemType.NO;

        #endregion

        #endregion

        #region constructor

        public DbOpsLink()
        {
            // Marks the item as categorized, which pairs with the Category override that builds a
            // path from LinkType.
            IsCategorized = true;
        }

        #endregion

        #region static fabric

        /// <summary>
        /// Maps the three descriptors to a socket type. addressType matters only for BUS and
        /// elLinkType only for POWER. For example, BUS with LINE gives BUS_INFORMATION_LINE, and
        /// POWER with OUTPUT gives PW_FIDER.
        /// </summary>
        public static OpsBusSocketType GetDeviceSocketType(OpsLinkTypeEnum linkType, OpsAddressTypeEnum addressType, ElLinkTypeEnum elLinkType)
        {
            switch (linkType)
            {
                case OpsLinkTypeEnum.BUS:
                    switch (addressType)
                    {
                        case OpsAddressTypeEnum.NOT_ADDRESS:
                            return OpsBusSocketType.BUS_NOT_ADDRESS;

                        case OpsAddressTypeEnum.ADDRESS:
                            return OpsBusSocketType.BUS_ADDRESS;

                        case OpsAddressTypeEnum.LINE:
                            return OpsBusSocketType.BUS_INFORMATION_LINE;

                        // An undefined address type and any unlisted address type both fall back
                        // to the plain BUS socket, so this case does not throw.
                        case OpsAddressTypeEnum.NOT_DEFINED:
                            return OpsBusSocketType.BUS;

                        default:
                            return OpsBusSocketType.BUS;
                    }
                // Interfaces and I/O channels share the INTERFACE socket type.
                case OpsLinkTypeEnum.INTERFACE:
                case OpsLinkTypeEnum.IO_CHANNEL:
                    return OpsBusSocketType.INTERFACE;
                case OpsLinkTypeEnum.POWER:
                    switch (elLinkType)
                    {
                        case ElLinkTypeEnum.INPUT:
                            return OpsBusSocketType.PW_INPUT;
                        case ElLinkTypeEnum.OUTPUT:
                            return OpsBusSocketType.PW_FIDER;
                        case ElLinkTypeEnum.SWITCH:
                            return OpsBusSocketType.PW_SWITCH;
                        // Unlike the bus branch, a power link whose ElLinkType is outside the
                        // three listed values throws instead of falling back.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                case OpsLinkTypeEnum.PORT:
                    return OpsBusSocketType.PORT;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        /// <summary>
        /// Instance form that reads the current LinkType, AddressType and ElLinkType.
        /// ConnectionType and the other bus settings do not affect the result.
        /// </summary>
        public OpsBusSocketType GetDeviceSocketType()
        {
            return GetDeviceSocketType(LinkType, AddressType, ElLinkType);
        }

        #region overide item

        /// <summary>
        /// Returns an empty list in read-only mode. Otherwise it returns one command that runs
        /// AddDeviceTypeClick.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new List<ContextMenuCommandItem>();
            if (!isReadOnly)
            {
                var itemName = LabelLinkAddDeviceSocketType.GetLocalizedString();
                items.Add(new ContextMenuCommandItem("_addConnectingType", itemName, null, null)
                {
                    ToolTip = itemName,
                    Image = OpsImages.OpsImages.DeviceAdd,
                    ClickDelegate = AddDeviceTypeClick,
                });
            }
            return items;
        }

        private void AddDeviceTypeClick(MenuItemClickEventArgs eventArgs)
        {
            // Opens the selection filtered by SelectPredicate. A cancelled dialog, or a result
            // that is not an IItemObject wrapping a DbOpsDeviceType, leaves the children
            // unchanged.
            if (!(DataSource.UserSelect(typeof(DbOpsDeviceType), SelectPredicate, -1) is IItemObject dataObject)) return;
            if (!(dataObject.Object is DbOpsDeviceType deviceType)) return;
            var kitItem = new DbDeviceTypeKitItem { DeviceType = deviceType };
            Children.Add(kitItem);
        }

        private bool SelectPredicate(object obj)
        {
            // Objects that are not device types are not filtered here. A device type is hidden
            // when an existing kit child already has the same DbName, so an attached type "A" is
            // not offered again.
            if (!(obj is DbOpsDeviceType deviceType)) return true;
            foreach (var childrenKit in GetChildren<DbDeviceTypeKitItem>())
            {
                if (childrenKit.DeviceType.DbName == deviceType.DbName) return false;
            }
            return true;
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes the static property, so the value applies to the whole class and not just
            // this instance.
            EmptyObjRef = emptyObject;
        }

        #endregion

        #region Property OpsInterfaceType

        /// <summary>
        ///     [Ru]: Описатель линии схемы
        ///     [En]: Scheme line descriptor
        /// </summary>
        [PropertyOrder(100 + 0)]
        [DataFieldPrimitive(Text = LocalizationConstMain, Name = "DbName", Main = true, Category = DbCategoryMain)]
        public override string DbName
        {
            get => _dbName;
            set
            {
                // Text is kept equal to the name, so the displayed label follows every change,
                // including the automatic renames made by SetChannelValue.
                _dbName = value;
                Text = value;
            }
        }
        
        /// <summary>
        /// Hidden parent reference. DbOpsLinkConverter reads it to name legacy interface links.
        /// </summary>
        [DataFieldParent(Name = "InterfaceType", Text = LocalizationConstType, Category = DbCategoryMain, Visible = false)]
        public DbOpsInterfaceType InterfaceType { get; set; }

        /// <summary>
        ///     [Ru]: Тип слота для установки интерфейса
        ///     [En]: Слот type for setting the interface
        /// </summary>
        [PropertyOrder(100 + 2)]
        [TypeConverter(typeof(OpsLinkTypeConverter))]
        [DataFieldPrimitive(Name = "SlotSocketType", Text = LabelLinkType, Category = DbCategoryMain)]
        public OpsLinkTypeEnum LinkType
        {
            get => _linkType;
            set
            {
                // The value is assigned before the channel check below, so the check sees the new
                // link type.
                SetCategoryChangedValue(ref _linkType, value);
                // Skipped while loading so stored channel settings are kept. When editing switches
                // the link to IO_CHANNEL and the current channel type has no direction, the type
                // becomes Discrete, and that goes through SetChannelValue and may rename the item.
                if (!IsDbSerialization && _linkType == OpsLinkTypeEnum.IO_CHANNEL)
                {
                    if (!IoChannelType.HasDirection())
                    {
                        IoChannelType = IoChannelType.Discrete;
                    }
                }
            }
        }

        /// <summary>
        ///     [Ru]: Тип интерфейса подключения шины устройства поезда
        ///     [En]: Тype interface to connecting the bus train device
        /// </summary>
        [PropertyOrder(103)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBus))]
        [DataFieldPrimitive(Name = "ConnectionType", Text = LabelLinkSlotConnectType, Category = DbCategoryMain)]
        public OpsSlotSocketConnectionType ConnectionType
        {
            // Every non-bus link reports Cable whatever is stored. The stored value is kept, so
            // switching back to BUS shows the earlier choice again.
            get => LinkType != OpsLinkTypeEnum.BUS 
                       ? OpsSlotSocketConnectionType.Cable 
                       : _connectionType;
            set => _connectionType = value;
        }

        /// <summary>
        ///     [Ru]: PoE
        ///     [En]: PoE
        /// </summary>
        [PropertyOrder(103)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsPort))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.LabelIsPoE, DefaultValue = false,
            Category = DbCategoryPort)]
        public bool IsPoE { get; set; }

        /// <summary>
        ///     [Ru]: Мощность PoE
        ///     [En]: PoE Power
        /// </summary>
        [PropertyOrder(104)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsPort))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.LabelPoePower, DefaultValue = false,
            Category = DbCategoryPort)]
        public double PoePower { get; set; }

        /// <summary>
        ///     [Ru]: Количество доступных адресов
        ///     [En]: Number of available addresses
        /// </summary>
        [PropertyOrder(105)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLineOrAddress))]
        [DataFieldPrimitive(Name = "AddressCount", Text = LocalizationConstAddressCount, DefaultValue = 128, Category = DbCategoryBus)]
        public int AddressCount
        {
            get => _addressCount;
            set
            {
                // Negative values are silently ignored and the previous count stays; zero is
                // accepted.
                if (value < 0) return;
                _addressCount = value;
            }
        }

        /// <summary>
        ///     [Ru]: Тип слота в линии для устройства
        ///     [En]: Slot type in the line for the device
        /// </summary>
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusOrInterface))]
        [DataFieldPrimitive(Name = "BusSlotType", Text = LabelLinkSlotTopologyType, 
            Category = DbCategoryBus)]
        public OpsTrainTopologyTypeEnum BusSlotType { get; set; }

        /// <summary>
        ///     [Ru]: Тип адреса
        ///     [En]: Type address
        /// </summary>
        [PropertyOrder(103)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBus))]
        [DataFieldPrimitive(Name = "AddressType", Text = LabelLinkSlotType, DefaultValue = OpsAddressTypeEnum.NOT_DEFINED, Category = DbCategoryBus)]
        public OpsAddressTypeEnum AddressType { get; set; } = OpsAddressTypeEnum.NOT_DEFINED;
        
        /// <summary>
        ///     [Ru]: Назначение шины
        ///     [En]: Purpose of bus
        /// </summary>
        [PropertyOrder(107)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusOrDirectionalChannel))]
        [DataFieldPrimitive(Name = "BusPurposeEnum", Text = LabelBusPurpose, Category = DbCategoryBus)]
        public OpsTrainPurpose BusPurposeEnum // Назначение шины
        {
            get => _busPurpose;
            // Routed through SetChannelValue because the purpose is one of the parts of the
            // composed channel name.
            set => SetChannelValue(ref _busPurpose, value);
        }

        /// <summary>
        ///     [Ru]: Начало диапазона аннунциаторов для распределения адресов
        ///     [En]: Start of range of annunciators in for distribute addresses
        /// </summary>
        [PropertyOrder(300)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing))]
        [DataFieldPrimitive(Name = "RangeAnnStart", Text = LabelRange, DefaultValue = 1, Category = DbCategoryRangeAnn)]
        public int RangeAnnStart
        {
            get => _rangeAnnStart;
            set
            {
                // Negatives are dropped. Outside loading, the start must be strictly below the
                // current end: with an end of 99, a start of 99 is rejected and 98 is accepted.
                if (value < 0) return;
                // During deserialization only the sign is checked, so start and end can load in
                // either order without one rejecting the other.
                if (!IsDbSerialization && value >= _rangeAnnEnd) return;
                _rangeAnnStart = value;
            }
        }

        /// <summary>
        ///     [Ru]: Конец диапазона аннунциаторов для распределения адресов
        ///     [En]: End of range of annunciators in for distribute addresses
        /// </summary>
        [PropertyOrder(301)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing))]
        [DataFieldPrimitive(Name = "RangeAnnEnd", Text = LabelRangeEnd, DefaultValue = 99, Category = DbCategoryRangeAnn)]
        public int RangeAnnEnd
        {
            get => _rangeAnnEnd;
            set
            {
                if (value < 0) return;
                // The end only has to be at least the start, so with a start of 5 an end of 5 is
                // accepted here, even though the start setter would refuse a start equal to the
                // end.
                if (!IsDbSerialization && value < _rangeAnnStart) return;
                _rangeAnnEnd = value;
            }
        }

        /// <summary>
        ///     [Ru]: Начало диапазона устройств для распределения адресов
        ///     [En]: Start of range of devices in for distribute addresses
        /// </summary>
        [PropertyOrder(400)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing))]
        [DataFieldPrimitive(Name = "RangeAddressDevStart", Text = LabelRange, DefaultValue = 1, Category = DbCategoryRangeAddressDev)]
        public int RangeAddressDevStart
        {
            get => _rangeAddressDevStart;
            set
            {
                if (value < 0) return;
                // Same rule as RangeAnnStart: negatives are dropped, and outside loading the start
                // must stay strictly below RangeAddressDevEnd.
                if (!IsDbSerialization && value >= _rangeAddressDevEnd) return;
                _rangeAddressDevStart = value;
            }
        }

        /// <summary>
        ///     [Ru]: Конец диапазона устройств для распределения адресов
        ///     [En]: End of range of devices in for distribute addresses
        /// </summary>
        [PropertyOrder(401)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing))]
        [DataFieldPrimitive(Name = "RangeAddressDevEnd", Text = LabelRangeEnd, DefaultValue = 99, Category = DbCategoryRangeAddressDev)]
        public int RangeAddressDevEnd
        {
            get => _rangeAddressDevEnd;
            set
            {
                if (value < 0) return;
                // Outside loading, an end equal to the start is accepted and anything smaller is
                // ignored.
                if (!IsDbSerialization && value < _rangeAddressDevStart) return;
                _rangeAddressDevEnd = value;
            }
        }

        /// <summary>
        ///     [Ru]: Канал ввода/вывода
        ///     [En]: IO channel
        /// </summary>
        [PropertyOrder(110), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IoChannelIsShown))]
        [DataFieldPrimitive(Name = nameof(IoChannelType), Text = LabelIoChannelType, 
            Category = DbCategoryChannel, DefaultValue = IoChannelType.Digital, Application = new[] { ApplicationTypeEnum.IO_CHANNEL })]
        [TypeConverter(typeof(IoChannelTypeConverter))]
        public IoChannelType IoChannelType
        {
            get => _ioChannelType;
            // The channel type is part of the composed name, so it also goes through
            // SetChannelValue.
            set => SetChannelValue(ref _ioChannelType, value);
        }

        /// <summary>
        ///     [Ru]: Класс сигнала
        ///     [En]: Signal class
        /// </summary>
        [PropertyOrder(112), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IoChannelHasDirection))]
        [DataFieldPrimitive(Name = nameof(IoSignalType), Text = LabelIoSignalType,
            Category = DbCategoryChannel, DefaultValue = "", Application = new[] { ApplicationTypeEnum.IO_CHANNEL })]
        public string IoSignalType
        {
            get => _ioSignalType;
            set
            {
                // Null is rejected with an exception, while an empty string is accepted and
                // matches the declared default.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                SetChannelValue(ref _ioSignalType, value);
            }
        }

        #endregion

        #region private

        private void SetChannelValue<T>(ref T field, T value)
        {
            // The name counts as automatic only when it is empty or equals the name composed from
            // the values before this change, so this test must run before the field is
            // overwritten. Names typed by the user therefore survive later edits, and no renaming
            // happens while loading.
            bool changeDbName = !IsDbSerialization &&
                                (string.IsNullOrEmpty(_dbName) || _dbName == ComposedName());
            field = value;
            if (changeDbName)
            {
                var name = ComposedName();
                // ComposedName returns null for anything that is not a directional channel, and in
                // that case the existing name is kept.
                if (name != null)
                {
                    DbName = name;
                }
            }
        }

        string ComposedName()
        {
            // Reads the backing fields directly, so the result reflects whatever values
            // SetChannelValue has already assigned.
            return this.IsDirectionalChannel() 
                ? IoChannelExtensions.ChannelName(_ioChannelType, _busPurpose, _ioSignalType) 
                : null;
        }

        #endregion

        #region Property DbSlot

        /// <summary>
        ///     [Ru]: Категория
        ///     [En]: Category
        /// </summary>
        public override string Category
        {
            get
            {
                // Builds the category path from the link kind. Power links get a sub-level joined
                // with a backslash, for example the localized power label followed by "\" and the
                // input label. A power link with any other ElLinkType stays at the top level, and
                // an unknown LinkType throws.
                switch (LinkType)
                {
                    case OpsLinkTypeEnum.BUS:
                        return LocalizationConstTrainBus.GetLocalizedString();
                    case OpsLinkTypeEnum.INTERFACE:
                        return LocalizationConstTrainInterface.GetLocalizedString();
                    case OpsLinkTypeEnum.PORT:
                        return LocalizationConstDevicePort.GetLocalizedString();
                    case OpsLinkTypeEnum.IO_CHANNEL:
                        return LocalizationChannels.GetLocalizedString();
                    case OpsLinkTypeEnum.POWER:
                        string path = LocalizationConstTrainPower.GetLocalizedString();
                        switch (ElLinkType)
                        {
                            case ElLinkTypeEnum.INPUT:
                                return path + "\\" + LabelElLinkInput.GetLocalizedString();
                            case ElLinkTypeEnum.OUTPUT:
                                return path + "\\" + LabelElLinkOutput.GetLocalizedString();
                            case ElLinkTypeEnum.SWITCH:
                                return path + "\\" + LabelElLinkSwitch.GetLocalizedString();
                            default:
                                return path;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion


        #region ObjectDevice wrapper

        /// <summary>
        /// Collects the device types of the kit children in child order and skips any already in
        /// the list by Equals, so two children pointing at the same type give one entry.
        /// </summary>
        public List<DbOpsDeviceType> GetDeviceTypes()
        {
            var list = new List<DbOpsDeviceType>();
            foreach (DbDeviceTypeKitItem tryGetDevice in GetChildren<DbDeviceTypeKitItem>())
            {
                if (!list.Contains(tryGetDevice.DeviceType))
                {
                    list.Add(tryGetDevice.DeviceType);
                }
            }
            return list;
        }

        public override string ToString()
        {
            // Returns DbName as is, so a link whose name was never set gives null.
            return DbName;
        }

        public override IEnumerable<Enum> Images
        {
            // Builds a new single-element list on every read, so callers cannot change a shared
            // instance.
            get { return new List<Enum>{OpsImages.OpsImages.Socket}; }
        }

        #endregion
    }

    // [Ru]: Конвертирует старые структуры данных в новые
    // [En]: Converts old data structures into new ones
    public sealed class DbOpsLinkConverter : IDbConverter
    {
        /// <summary>
        /// Walks all loaded objects and converts only DbOpsLink items whose legacy system type is
        /// not NO. A bus link gets a kit child for each device type that GetTrainTypes returns for
        /// that system type. An interface link takes its name from the referenced interface type.
        /// Every matched item is then reset and saved.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                if (!(((IItemObject) dataObject).Object is DbOpsLink dbOpsLink)) continue;
                if (dbOpsLink.SystemTypeOld == OpsSystemType.NO) continue;

                if (dbOpsLink.LinkType == OpsLinkTypeEnum.BUS)
                {
                    var types = DbOpsDeviceType.GetTrainTypes(dbOpsLink.SystemTypeOld, ((IDataSourceProvider)dataTypedSource).DataSource);
                    foreach (DbOpsDeviceType dbOpsDeviceType in types)
                    {
                        dbOpsLink.Children.Add(new DbDeviceTypeKitItem(dbOpsDeviceType));
                    }
                }
                else if (dbOpsLink.LinkType == OpsLinkTypeEnum.INTERFACE)
                {
                    var iface = dbOpsLink.InterfaceType;
                    // The name is copied only when the interface reference exists and has a
                    // positive DbId.
                    if (iface != null && iface.DbId > 0)
                    {
                        // Going through the DbName setter also updates Text.
                        dbOpsLink.DbName = dbOpsLink.InterfaceType.DbName;
                    }
                }

                // Clearing the legacy value makes the continue guard skip this record on any later
                // pass, so kit children are not added twice.
                dbOpsLink.SystemTypeOld = OpsSystemType.NO;
                ((IItemObject)dataObject).SaveObject(dbOpsLink);
            }
        }

        public int PriorityLevel => 1;
    }
}
