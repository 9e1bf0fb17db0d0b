/*
 * Describes a commutation device catalogue record of type UNSOLDER_BOX or KZ_PROTECT_DEVICE. The
 * record is hidden in the data type list, and a tree control filter class is declared for it at
 * the end. The commutation type decides both the prefix of DbCategory and whether the stored
 * address count is used. DbOpsBoxTypeConverter reads these records to build DbOpsBox records.
 */
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Коммутационное оборудование системы
/// </summary>
[ItemSerializable]
[DataType(
    Name = "OpsCommutationDevice",
    Text = ObjectLibOpsLocalizationDictionary.Text41_DbObjectsOpsCommutationDevice,
    Category = CaeModelLocalizationDictionary.Category26_DbObjectRoot,
    Visible = false)]
public sealed class DbOpsCommutationDevice : DbOpsDevice, IMultipleAddressDevice, IDbOpsCommutationDevice
{
    /// <summary>
    /// Changes through SetCategoryChangedValue, because DbCategory is built from this value.
    /// </summary>
    private OpsCommutationDeviceEnum _dbCommutationDeviceType;

    private int _usedAddressCount = 1;

    #region Implementation of IItemObject

    [PropertyOrder(200)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Category2_Information,
        Category = PlatformLocalizationDictionary.Category7_Catalogue,
        DefaultValue = OpsCommutationDeviceEnum.UNSOLDER_BOX)]
    public OpsCommutationDeviceEnum DbCommutationDeviceType
    {
        get { return _dbCommutationDeviceType; }
        set { SetCategoryChangedValue(ref _dbCommutationDeviceType, value); }
    }

    [PropertyOrder(201)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text42_PropertyNameUsedAddressCount,
        Name = "UsedAddressCount",
        Category = PlatformLocalizationDictionary.Category7_Catalogue,
        DefaultValue = 1)]
    public int UsedAddressCount
    {
        get
        {
            // For UNSOLDER_BOX the getter reports 1 whatever is stored. The stored value is kept,
            // so with 4 stored the box reads 1, and after a switch to KZ_PROTECT_DEVICE it reads
            // 4.
            if (DbCommutationDeviceType == OpsCommutationDeviceEnum.UNSOLDER_BOX)
                return 1;

            return _usedAddressCount;
        }
        set
        {
            // Negative input becomes 1 and zero is kept, the same rule
            // DbOpsControlAndOperationDevice uses.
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

    public override string DbCategory
    {
        get
        {
            string category = string.Empty;
            // Only two types get a prefix. Any other value leaves the prefix empty, so the result
            // starts with the backslash followed by the base category.
            switch (DbCommutationDeviceType)
            {
                case OpsCommutationDeviceEnum.UNSOLDER_BOX:
                    category += ObjectLibOpsLocalizationDictionary.Text43_DbCollectiveKoroba.GetLocalizedString();
                    break;
                case OpsCommutationDeviceEnum.KZ_PROTECT_DEVICE:
                    category += ObjectLibOpsLocalizationDictionary.Text44_DbCollectiveSzdk.GetLocalizedString();
                    break;
            }

            return category + @"\" + base.DbCategory;
        }
    }

    public override IEnumerable<Enum> Images
    {
        get
        {
            return
            [
                OpsImages.OpsImages.OPS_Box
            ];
        }
    }
    #endregion

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

/// <summary>
/// Фильтр отображения коммутационного оборудования в дереве
/// </summary>
[ShowControlFilter]
public sealed class DbOpsCommutationDeviceShowTreeControlFilter() : ShowTreeControlFilter(typeof(DbOpsCommutationDevice));
