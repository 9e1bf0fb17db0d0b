/*
 * Abstract base shared by sensors and switching devices that adds a configurable used address
 * count for multi-address devices.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ItemSerializable]
public abstract class DbAsuFieldDevice : DbOpsDevice, IMultipleAddressDevice
{
    protected DbAsuFieldDevice()
    {
    }

    [DataFieldPrimitive(Name = nameof(UsedAddressCount), Text = ObjectLibOpsLocalizationDictionary.ИспользуемоеКоличествоАдресов, Category = PlatformLocalizationDictionary.Конфигурация, DefaultValue = 1), PropertyOrder(203)]
    public int UsedAddressCount
    {
        get => _usedAddressCount;
        // Negative input is stored as 1 while zero is kept: -3 becomes 1 and 0 stays 0. Its
        // PropertyOrder of 203 places it after the subclasses' 200–202 fields.
        set => _usedAddressCount = value < 0 ? 1 : value;
    }

    int _usedAddressCount = 1;
}
