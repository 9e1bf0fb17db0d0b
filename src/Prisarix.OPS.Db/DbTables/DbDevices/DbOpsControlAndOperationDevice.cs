/*
 * Describes a catalogue device record for a controller, operation, start or address module. Its
 * properties carry their order, caption, category, default and visibility in attributes. The
 * module type, and for OTHER a typed-in name, feed DbCategory, which puts a type prefix in front
 * of the base category. UsedAddressCount is read through IMultipleAddressDevice by
 * OpsLinkRules.AddressesOf to count the addresses the device takes on a link. SetEmptyObject
 * stores its argument in a static property that every instance shares.
 */
namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Базовый класс для контроллера, операционного блока
/// </summary>
[ItemSerializable]
[DbConverter(typeof(DbOpsControlAndOperationDeviceConverter))]
[DataType(Text = ObjectLibOpsLocalizationDictionary.Text123_DbOpsControlAndOperationDeviceBase,
    Name = "OpsControlAndOperationDevice",
    Category = ObjectLibOpsLocalizationDictionary.Category1_ObjectLibOPSDataKits,
    ExceptApplication = new[] { ApplicationTypeEnum.BOM })]
public sealed class DbOpsControlAndOperationDevice : DbOpsCurrentControlDevice, IDbControlDevice,
    IMultipleAddressDevice, IShellable, IDbOpsControlAndOperationDevice, IDbPoeSupportDevice
{
    // This field and _dbOtherControllerType change only through SetCategoryChangedValue, because
    // DbCategory is built from both of them.
    private OpsControlAndOperationDeviceTypeEnum _dbControlAndOperationDeviceType;
    private string _dbOtherControllerType = string.Empty;
    // Starts at 1, the same as the attribute default; the setter decides which values are kept.
    private int _usedAddressCount = 1;

    // Each read returns a new empty list, so the device offers no slot sockets and nothing added
    // to the returned list is kept.
    public List<DbOpsLink> DbSlotSockets => [];

    #region Implementation of IItemObject

    /// <summary>
    /// Тип оборудования контроллера
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text124_PropertyNameDbControlAndOperationDeviceTypeException,
        Category = PlatformLocalizationDictionary.Category7_Catalogue,
        DefaultValue = OpsControlAndOperationDeviceTypeEnum.CONTROL_MODULE)]
    public OpsControlAndOperationDeviceTypeEnum DbControlAndOperationDeviceType
    {
        get { return _dbControlAndOperationDeviceType; }
        set { SetCategoryChangedValue(ref _dbControlAndOperationDeviceType, value); }
    }

    /// <summary>
    /// Тип контроллера(Другой)
    /// </summary>
    [PropertyOrder(201)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbControlAndOperationDeviceTypeIsOther))]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text125_PropertyNameDbOtherControllerType,
        Category = PlatformLocalizationDictionary.Category7_Catalogue)]
    public string DbOtherControllerType
    {
        get { return _dbOtherControllerType; }
        set { SetCategoryChangedValue(ref _dbOtherControllerType, value); }
    }

    /// <summary>
    /// Количество используемых адресов
    /// </summary>
    [PropertyOrder(202)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text42_PropertyNameUsedAddressCount,
        Name = "UsedAddressCount",
        Category = PlatformLocalizationDictionary.Category7_Catalogue,
        DefaultValue = 1)]
    public int UsedAddressCount
    {
        get { return _usedAddressCount; }
        // Negative input is replaced by 1 while zero is kept, so -3 reads back as 1 and 0 as 0.
        // OpsLinkRules.AddressesOf returns this value as the number of addresses the device uses.
        set { _usedAddressCount = value < 0 ? 1 : value; }
    }

    /// <summary>
    /// Наличие встроенного изолятора короткого замыкания
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.PropertyName_HasKzIsolationDevice,
        Category = PlatformLocalizationDictionary.Category7_Catalogue)]
    public bool HasKzIsolationDevice { get; set; }

    /// <summary>
    /// Ток в дежурном режиме
    /// </summary>
    [PropertyOrder(301)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text59_PropertyNameDewCurrent,
        Category = ObjectLibOpsLocalizationDictionary.Text46_PropertyCatCurrentConsumption,
        Visible = false)]
    public double DutyCurrent { get; set; }

    /// <summary>
    /// Ток в режиме Пожар
    /// </summary>
    [PropertyOrder(302)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text60_PropertyNameFireCurrent,
        Category = ObjectLibOpsLocalizationDictionary.Text46_PropertyCatCurrentConsumption,
        Visible = false)]
    public double FireCurrent { get; set; }

    // Defaults to true in both the initializer and the attribute, so a new object matches the
    // declared default.
    [PropertyOrder(304)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text61_PropertyNameTrainSupply,
        Category = ObjectLibOpsLocalizationDictionary.Text46_PropertyCatCurrentConsumption,
        DefaultValue = true)]
    public bool TrainSupply { get; set; } = true;

    public override string DbCategory
    {
        get
        {
            string category = string.Empty;
            // Each listed module type maps to one prefix; for example, CONTROL_MODULE with a base
            // category B yields the localized controller-type text, a backslash, then B.
            switch (DbControlAndOperationDeviceType)
            {
                case OpsControlAndOperationDeviceTypeEnum.CONTROL_MODULE:
                    category += ObjectLibOpsLocalizationDictionary.Text258_DbSksControllerType.GetLocalizedString();
                    break;
                case OpsControlAndOperationDeviceTypeEnum.OPERATION_MODULE:
                    category += ObjectLibOpsLocalizationDictionary.Text126_DbOperationModule.GetLocalizedString();
                    break;
                case OpsControlAndOperationDeviceTypeEnum.START_MODULE:
                    category += ObjectLibOpsLocalizationDictionary.Text127_DbStartingUnit.GetLocalizedString();
                    break;
                case OpsControlAndOperationDeviceTypeEnum.ADDRESS_MODULE:
                    category += ObjectLibOpsLocalizationDictionary.Text128_DbAddress.GetLocalizedString();
                    break;
                case OpsControlAndOperationDeviceTypeEnum.OTHER:
                    // OTHER uses the entered type name when it is not null or empty, and falls
                    // back to a localized generic name otherwise.
                    if (!string.IsNullOrEmpty(DbOtherControllerType))
                    {
                        category += DbOtherControllerType;
                    }
                    else
                    {
                        category += ObjectLibOpsLocalizationDictionary.Text129_DbOtherModuleType.GetLocalizedString();
                    }
                    break;
                default:
                    // Any enum value not listed above throws, so a new enum member needs its own
                    // case here before DbCategory is read for such a device.
                    throw new Exception("Not implemented");
            }

            // The backslash joins the type prefix and the base category into one separated string.
            return category + @"\" + base.DbCategory;
        }
    }

    /// <summary>
    /// Питание по PoE
    /// </summary>
    [PropertyOrder(315)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.PropertyIsPoE,
        Category = ObjectLibOpsLocalizationDictionary.Text46_PropertyCatCurrentConsumption)]
    public bool IsPoE { get; set; }

    // Visibility is decided at run time by the DeviceHasPoe filter type.
    [PropertyOrder(316)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DeviceHasPoe))]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.PropertyPoEPower,
        Category = ObjectLibOpsLocalizationDictionary.Text46_PropertyCatCurrentConsumption)]
    public double PoePower { get; set; }

    public override IEnumerable<Enum> Images
    {
        get
        {
            return
            [
                OpsImages.OpsImages.OPS_Controller
            ];
        }
    }
    #endregion

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // The reference is static, so all DbOpsControlAndOperationDevice instances share it, and
        // each call replaces the value stored by the previous one.
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}
