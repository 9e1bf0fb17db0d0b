/*
 * Describes a controller device whose controller type drives much of its behaviour. DbCategory
 * prefixes the base category with a label chosen by that type, IsPoeAvailable is true for only two
 * types, and several properties carry dynamic filters tied to it. The constructor assembles Space
 * from a DbPanel19SpaceItem bound to the controller and a DbScsShell19UnitSpaceItem given
 * MountingTransformMatrix, which is persisted as text through UnitMatrixStrData. The front and
 * back block file name setters clear the matching block name whenever the file changes.
 * EmptyObjRef is one static value for the whole type.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbObjects;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible;
using static Prisarix.OPS.Db.DbTables.DbDevices.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.PropertyVisible;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using OpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using PR = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Besides the converter and data type attributes, the class implements IDbSpaceProvider and the
/// other listed interfaces through members such as Space and the matrices below.
/// </summary>
[ItemSerializable]
[DbConverter(typeof(DbDrcConverter))]
[DataType(Name = "OpsController", Text = OpsLocalizationDictionary.OpsControllers, Category = OpsLocalizationDictionary.ControlAndIndicationDevices)]
[DbConverter(typeof(DbTrainIdCreator))]
public sealed class DbOpsController : DbOpsCurrentControlDevice,
    IDbControlDevice, IShellable, IDbOpsController, IDbScsPanel, IDbSpaceProvider
{
    /// <summary>
    /// Property initializers run before this body, so MountingTransformMatrix already exists when
    /// it is handed to the unit item. Space has no setter, so after construction it cannot be
    /// pointed at a different wrapper.
    /// </summary>
    public DbOpsController()
    {
        var panel = new DbPanel19SpaceItem(this);
        var unit = new DbScsShell19UnitSpaceItem(MountingTransformMatrix);
        Space = new DbWrapperSpace(this, new List<IDbSpaceItem>
        {
            panel, unit
        });
    }
    /// <summary>
    /// Выделенные колодки в объекте
    /// </summary>
    [DataFieldList(Visible = false,
        Text = OpsLocalizationDictionary.ImplementingMechanisms_Text,
        Name = "DbSlotSockets", RelationType = typeof(DbOpsLink), Category = PlatformLocalizationDictionary.Structure)]
    public List<DbOpsLink> DbSlotSockets { get; set; } = [];

    /// <summary>
    /// Writes the static EmptyObjRef, so a call on any instance changes the value every instance
    /// sees.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Null until SetEmptyObject is first called; only that method can assign it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// DbCategory and IsPoeAvailable are both computed from this value on each read, so changing
    /// the type changes the category path and the PoE flag at once.
    /// </summary>
    private OpsControllerTypeEnum _dbControllerType;

    /// <summary>
    /// Тип контроллера.
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = OpsLocalizationDictionary.DbControllerType, Category = PlatformLocalizationDictionary.State, ReadOnly = true)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.DbControllerType, Category = PlatformLocalizationDictionary.Structure,
        DefaultValue = OpsControllerTypeEnum.TRAIN_OF_ALARM)]
    public OpsControllerTypeEnum DbControllerType
    {
        get => _dbControllerType; set => SetCategoryChangedValue(ref _dbControllerType, value);
    }

    /// <summary>
    /// Read by DbCategory only when the type is OTHER; starting empty makes that case fall back to
    /// the localized Other label.
    /// </summary>
    private string _dbOtherControllerType = string.Empty;

    /// <summary>
    /// Тип контроллера.
    /// </summary>
    [PropertyOrder(201)]
    [DynamicPropertyFilter(typeof(DbControllerTypeIsOther))]
    [Property(Text = OpsLocalizationDictionary.DbOtherControllerType, Category = PlatformLocalizationDictionary.State, ReadOnly = true)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.DbOtherControllerType, Category = PlatformLocalizationDictionary.Structure)]
    public string DbOtherControllerType
    {
        // The setter uses the same SetCategoryChangedValue path as DbControllerType, since this
        // text can become the category label.
        get => _dbOtherControllerType; set => SetCategoryChangedValue(ref _dbOtherControllerType, value);
    }

    /// <summary>
    /// Тип варианта установки прибора.
    /// </summary>
    [PropertyOrder(202)]
    [Property(Text = WireCommonLocalizationDictionary.InstallationType, Category = PlatformLocalizationDictionary.Structure, ReadOnly = true)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InstallationType, Category = PlatformLocalizationDictionary.Structure)]
    public DeviceInstallationType InstallationType { get; set; }

    private int _slotSize = 1;

    /// <summary>
    /// Размер слота.
    /// </summary>
    [PropertyOrder(203)]
    [DynamicPropertyFilter(typeof(DbPanelSizeVisible))]
    [Property(Text = WireCommonLocalizationDictionary.SlotSize, Category = PlatformLocalizationDictionary.Structure, ReadOnly = true)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.SlotSize, Category = PlatformLocalizationDictionary.Structure)]
    public int SlotSize
    {
        // Reads are clamped to at least 1: a stored 0 or -3 reads as 1, while 4 reads as 4.
        get => _slotSize < 1 ? 1 : _slotSize; set
        {
            if (value < 1)
            {
                _slotSize = 1;
            }

            _slotSize = value;
        }
    }

    /// <summary>
    /// Кол-во входящих вводов.
    /// </summary>
    [PropertyOrder(204)]
    [DynamicPropertyFilter(typeof(IsCommutatorVisible))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InletCountIn, Category = PlatformLocalizationDictionary.Structure)]
    public int InletCountIn { get; set; }

    /// <summary>
    /// Питание шлейфа.
    /// </summary>
    [PropertyOrder(304)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.TrainSupply, Category = OpsLocalizationDictionary.ElectricalProperty, DefaultValue = true)]
    public bool TrainSupply { get; set; } = true;

    /// <summary>
    /// Контроллер поддерживает PoE.
    /// </summary>
    [PropertyOrder(290)]
    [DynamicPropertyFilter(typeof(ControlDeviceHasPoeAvailable))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.IsPoe, Category = OpsLocalizationDictionary.ElectricalProperty)]
    public bool IsPoE { get; set; }

    /// <summary>
    /// Питание max, Вт. 
    /// </summary>
    [PropertyOrder(291)]
    [DynamicPropertyFilter(typeof(ControlDeviceHasPoeAvailable))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.PoePower, Category = OpsLocalizationDictionary.ElectricalProperty)]
    public double PoePower { get; set; }

    /// <summary>
    /// Потребляет PoE.
    /// </summary>
    [PropertyOrder(292)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.IsConsumerPoe, Category = OpsLocalizationDictionary.ElectricalProperty)]
    public bool IsConsumerPoE { get; set; }

    /// <summary>
    /// Питание max, Вт.
    /// </summary>
    [PropertyOrder(293)]
    [DynamicPropertyFilter(typeof(DeviceHasConsumerPoe))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ConsumerPoePower, Category = OpsLocalizationDictionary.ElectricalProperty)]
    public double ConsumerPoePower { get; set; }

    /// <summary>
    /// Флаг этого контроллера используется если он необходим для отображения в прибор имеет PoE связь.
    /// </summary>
    public bool IsPoeAvailable
    {
        // True only for VIDEO_RECORDER and COMMUTATION_BLOCK, evaluated from DbControllerType on
        // every read; every other type, including OTHER, gives false.
        get
        {
            switch (DbControllerType)
            {
                case OpsControllerTypeEnum.VIDEO_RECORDER:
                case OpsControllerTypeEnum.COMMUTATION_BLOCK:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Расчетный max потребляемый ток в пожарном режиме.
    /// </summary>
    [PropertyOrder(308)]
    [DynamicPropertyFilter(typeof(DbControllerTypeIsTrainOfAlarm))]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.FireCurrent, Category = OpsLocalizationDictionary.ElectricalProperty)]
    public double FireCurrent { get; set; }

    /// <summary>
    /// Backing field for BlockFileName; it starts empty in code even though the data field
    /// attribute names a default file.
    /// </summary>
    private string _blockViewFileName = "";

    /// <summary>
    /// Имя файла dwg-описания для отображения прибора.
    /// </summary>
    [PropertyOrder(202)]
    [ResetValueMenuItem]
    [DynamicPropertyFilter(typeof(DbOpsControllerBlockNameVisibility))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.BlockViewFileName, Name = "BlockFileName",
        Category = WireCommonLocalizationDictionary.ViewParameters, EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
    public string BlockFileName
    {
        get => _blockViewFileName; set
        {
            // Example: changing "A.dwg" to "B.dwg" sets BlockName to an empty string, while
            // assigning "A.dwg" again keeps it. The comparison is ordinal string inequality, so a
            // change of letter case alone also counts as a new file.
            if (_blockViewFileName != value)
            {
                BlockName = ""; // чтобы сделать список виденй пустым
            }
            _blockViewFileName = value;
        }
    }

    /// <summary>
    /// Имя dwg-блока.
    /// </summary>
    [PropertyOrder(203)]
    [ResetValueMenuItem]
    [DynamicPropertyFilter(typeof(DbOpsControllerBlockNameVisibility))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.BlockName, Name = "BlockName", Category = WireCommonLocalizationDictionary.ViewParameters,
        TypeConverter = typeof(ViewValuesConverter))]
    public string BlockName { get; set; } = "";

    /// <summary>
    /// Backing field for BackBlockFileName, empty at construction like the front one. BackBlockName
    /// has no initializer, unlike BlockName, so it is null until assigned.
    /// </summary>
    private string _backBlockViewFileName = "";

    /// <summary>
    /// Имя файла dwg-описания задней стороны прибора.
    /// </summary>
    [PropertyOrder(204)]
    [ResetValueMenuItem]
    [DynamicPropertyFilter(typeof(DbOpsControllerBlockNameVisibility))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.BackBlockViewFileName, Name = "BackBlockFileName",
        Category = WireCommonLocalizationDictionary.ViewParameters, EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
    public string BackBlockFileName
    {
        get => _backBlockViewFileName; set
        {
            // Same rule as the front file: any differing value, including null, clears
            // BackBlockName before the new file name is stored.
            if (_backBlockViewFileName != value)
            {
                BackBlockName = ""; // чтобы сделать список виденй пустым
            }
            _backBlockViewFileName = value;
        }
    }

    /// <summary>
    /// Имя задней стороны dwg-блока прибора.
    /// </summary>
    [PropertyOrder(205)]
    [ResetValueMenuItem]
    [DynamicPropertyFilter(typeof(DbOpsControllerBlockNameVisibility))]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.BackBlockName, Name = "BackBlockName",
        Category = WireCommonLocalizationDictionary.ViewParameters, TypeConverter = typeof(BackViewValuesConverter))]
    public string BackBlockName { get; set; }

    /// <summary>
    /// Builds the category path as a type label, a backslash, then the base category. Example:
    /// TRAIN_OF_ALARM yields the localized TrainOfAlarm text followed by a backslash and
    /// base.DbCategory.
    /// </summary>
    public override string DbCategory
    {
        get
        {
            // Starts empty so that an enum value with no case adds no label, and the result then
            // begins with the backslash.
            string category = string.Empty;
            switch (DbControllerType)
            {
                case OpsControllerTypeEnum.TRAIN_OF_ALARM:
                    category += OpsLocalizationDictionary.TrainOfAlarm.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.TRAIN_OF_ADDRESS_ANALOGOUS:
                    category += OpsLocalizationDictionary.TrainOfAddressAnalogous.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.ACCESS_CONTROL:
                    category += OpsLocalizationDictionary.AccessControl.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.EXUCUTIVE_DEVICE:
                    category += OpsLocalizationDictionary.ExucutiveDevice.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.DASHBOARD:
                    category += OpsLocalizationDictionary.Dashboard.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.INDICATOR_PANEL:
                    category += OpsLocalizationDictionary.IndicatorPanel.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.TRANSDUCER_INTERFACES:
                    category += OpsLocalizationDictionary.TransducerInterfaces.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.ADDRESS_REAMER:
                    category += OpsLocalizationDictionary.AddressReamer.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.ENCRYPTION_DEVICE:
                    category += OpsLocalizationDictionary.DbControllerTypeEncryptionDevice.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.DECRYPTION_DEVICE:
                    category += OpsLocalizationDictionary.DbControllerTypeDecryptionDevice.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.SOUND_AMPLIFIER:
                    category += OpsLocalizationDictionary.DbControllerTypeSoundAmplifier.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.COMMUTATOR:
                    // This label is taken from WireCommonLocalizationDictionary, while every other
                    // case uses OpsLocalizationDictionary.
                    category += WireCommonLocalizationDictionary.Commutator.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.VIDEO_RECORDER:
                    category += OpsLocalizationDictionary.VideoRecorder.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.COMMUTATION_BLOCK:
                    category += OpsLocalizationDictionary.CommutationBlock.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.SERVER:
                    category += OpsLocalizationDictionary.Server.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.ROUTER:
                    category += OpsLocalizationDictionary.Router.GetLocalizedString();
                    break;
                case OpsControllerTypeEnum.OTHER:
                    // For OTHER, non-empty custom text is used exactly as entered, without
                    // localization; null or empty text falls back to the localized Other label.
                    if (!string.IsNullOrEmpty(DbOtherControllerType))
                    {
                        category += DbOtherControllerType;
                        break;
                    }
                    category += OpsLocalizationDictionary.Other.GetLocalizedString();
                    break;
            }
            // The escaped literal is a single backslash, used as the separator between the type
            // label and the base category.
            return category + "\\" + base.DbCategory;
        }
    }

    /// <summary>
    /// A new single-item list holding PR.AnnunciatorImage is built on each read.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum>
        {
            PR.AnnunciatorImage
        };
    /// <summary>
    /// Assigned only in the constructor; the wrapper combines the panel item and the unit item
    /// built there.
    /// </summary>
    public IDbSpace Space { get; }

    /// <summary>
    /// Это матрица задается в необходимом порядке: матрица разворота, матрица (перемещения + и разворот)
    /// </summary>
    public SpaceItemMatrix3d MountingTransformMatrix { get; } = new();

    /// <summary>
    /// Это матрица задается в необходимом порядке: матрица разворота, матрица (перемещения + и разворот)
    /// </summary>
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ConventionalUnitMatrix, Category = PlatformLocalizationDictionary.Structure, Visible = false)]
    public string UnitMatrixStrData
    {
        // The matrix is stored as text: the getter serializes the current MountingTransformMatrix
        // through ToStringData.
        get => MountingTransformMatrix.ToStringData();
        // Loading goes through SetFromString on the existing MountingTransformMatrix, because that
        // property has no setter to replace it.
        set => MountingTransformMatrix.SetFromString(value);
    }
    /// <summary>
    /// Each read creates a fresh SpaceItemMatrix3d and nothing is kept, so changes made to a
    /// returned matrix are not seen by later reads.
    /// </summary>
    public SpaceItemMatrix3d BoardMatrix => new SpaceItemMatrix3d();
}
