/*
 * Device type records for the OPS database pair a display name with an OpsSystemType, and the
 * class also holds static helpers that seed and query the stored set. DbOpsDeviceTypeConverter is
 * linked through the DbConverter attribute and calls CreateDefault, which fills an empty source
 * with six localized types via AddType. GetTrainTypes filters the objects of a passed-in data
 * source by system type. GetAllTypes instead reads every record through the platform's database
 * proxy component.
 */
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System.ComponentModel;
using System.Drawing.Design;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

[DbConverter(typeof(DbOpsDeviceTypeConverter))]
[DataType(
    Name = "DbOpsDeviceType",
    Text = ObjectLibOpsLocalizationDictionary.OpsDeviceType,
    Category = ObjectLibOpsLocalizationDictionary.DeviceTypes
)]
public class DbOpsDeviceType : IDbIdProvider,
                               INotSpecExtraEquipment
{
    #region const value
    private const string DbNameBase = "DbName";
    private const string SystemTypeBase = "SystemType";
    #endregion
    
    /// <summary>
    /// Наименование в базе данных
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Name = DbNameBase,
        Main = true,
        Text = PlatformLocalizationDictionary.DbName
    )]
    public string DbName { get; set; }

    /// <summary>
    /// Идентификатор объекта в базе данных
    /// </summary>
    [Property(
        Text = PlatformLocalizationDictionary.DatabaseObject,
        Category = PlatformLocalizationDictionary.Main,
        HasResetMenuItem = true,
        ReadOnly = false
    )]
    [PropPageButton(
        Icon = Images.ChooseObject,
        HandlerType = typeof(DbIdEditorButtonHandler),
        Text = PlatformLocalizationDictionary.DatabaseObject
    )]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(
        typeof(DbIdEditor<DbIdEditorButtonHandler>),
        typeof(UITypeEditor)
    )]
    [TypeConverter(typeof(DbIdConverter))]
    public int DbId { get; set; }

    /// <summary>
    /// Выполняет создание базового списка объектов
    /// </summary>
    public static void CreateDefault(IDataTypedSource ds)
    {
        // Seeding runs only on an empty source, so a source that already holds any object, default
        // or user-made, is left untouched and repeated conversion adds no duplicates.
        if (ds.DataObjects.Count > 0) return;

        // Six types are added, each with a name localized at seeding time; none of them uses
        // FIRE_SECURITY or NO.
        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Security),
            OpsSystemType.SECURITY, ds
        );

        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Fire),
            OpsSystemType.FIRE, ds
        );

        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Technic),
            OpsSystemType.TECHNIC, ds
        );

        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.SCA),
            OpsSystemType.SCA, ds
        );

        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Signal),
            OpsSystemType.NOTIFY, ds
        );

        AddType(
            LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Any),
            OpsSystemType.ANY, ds
        );
    }

    private static void AddType(
        string name,
        OpsSystemType type,
        IDataTypedSource ds)
    {
        // A fresh data object is created in the source first, then the populated instance is saved
        // into it; DbId is left at its default here.
        var obj = ds.AddNewDataObject();

        var value = new DbOpsDeviceType
        {
            DbName = name,
            SystemType = type
        };

        obj.SaveObject(value);
    }

    public static List<DbOpsDeviceType> GetTrainTypes(OpsSystemType systemType, IDataSource db)
    {
        var dts = db.DataTypedSources[typeof(DbOpsDeviceType)];

        var list = new List<DbOpsDeviceType>();

        // ANY returns every stored type except FIRE_SECURITY, NO and ANY itself; with only the six
        // seeded types that gives SECURITY, FIRE, TECHNIC, SCA and NOTIFY.
        if (systemType == OpsSystemType.ANY)
        {
            foreach (var dataObject in dts.DataObjects)
            {
                var item = dataObject.Object as DbOpsDeviceType;

                if (item == null) continue;
                if (item.SystemType == OpsSystemType.FIRE_SECURITY) continue;
                if (item.SystemType == OpsSystemType.NO) continue;
                if (item.SystemType == OpsSystemType.ANY) continue;
                
                list.Add(item);
            }

            return list;;
        }

        foreach (var dataObject in dts.DataObjects)
        {
            // Objects that are not DbOpsDeviceType instances are skipped, as in the ANY branch.
            var item = dataObject.Object as DbOpsDeviceType;

            if (item == null) continue;

            // FIRE_SECURITY works as a combined filter: it collects every FIRE and every SECURITY
            // type and keeps scanning to the end.
            if (systemType == OpsSystemType.FIRE_SECURITY)
            {
                if (item.SystemType is OpsSystemType.FIRE or OpsSystemType.SECURITY)
                {
                    list.Add(item);
                }
            }
            else if (item.SystemType == systemType)
            {
                // Any other system type returns at most the first matching record: with two
                // TECHNIC records stored, a TECHNIC query yields a one-element list.
                list.Add(item);

                break;
            }
        }

        // An unmatched system type, such as NO when only the seeded types exist, gives an empty
        // list rather than null.
        return list;
    }

    /// <summary>
    /// Returns DbName, which is null on an instance whose name was never set.
    /// </summary>
    public override string ToString() => DbName;

    /// <summary>
    /// Получает все типы приборов
    /// </summary>
    public static List<DbOpsDeviceType> GetAllTypes()
    {
        // The predicate accepts every record; the result is cast with as, so a null database or a
        // result that is not a DbOpsDeviceType[] leaves allTypes null for the guard below.
        var allTypes = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>()
           .GetDb(typeof(DbOpsDeviceType))?
           .Select<DbOpsDeviceType>(_ => true) as DbOpsDeviceType[];

        Guard.ThrowIf.Variable.IsNull(
            allTypes,
            "allTypes"
        );

        return allTypes.ToList();
    }

    /// <summary>
    /// Система
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Name = SystemTypeBase,
        DefaultValue = OpsSystemType.NO,
        Visible = false,
        Text = PlatformLocalizationDictionary.AccessLevel
    )]
    public OpsSystemType SystemType { get; set; } = OpsSystemType.NO;
}
