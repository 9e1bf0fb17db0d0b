/*
 * Catalog type for input/output modules in the ASU application, with a per-type empty object and
 * an icon.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ItemSerializable]
[DataType(Name = "AsuIoModule", Text = AsuDbLocalizationDictionary.МодулиВводаВывода,
    Category = AsuDbLocalizationDictionary.Устройства_МодулиВводаВывода,
    Application = new[] { ApplicationTypeEnum.Asu })]
public sealed class DbAsuIoModule : DbOpsDevice
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        Guard.ThrowIf.Argument.IsNull(emptyObject);
        // EmptyObjRef is static, so one reference serves every module; it stays null until this
        // runs.
        EmptyObjRef = emptyObject;
    }

    public static IDbObject EmptyObjRef { get; private set; } = null!;

    // A new list is built on each read.
    public override IEnumerable<Enum> Images => new List<Enum>() { OpsImages.OpsImages.МодульВводаВывода };
}
