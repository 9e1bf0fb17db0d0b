/*
 * Database record type for an OPS interface type, made up of a main display name and a database id
 * that the property page edits through the DbId editor, button handler and converter. Visible =
 * false in its DataType attribute keeps it out of visible type listings, and unlike
 * DbOpsDeviceType it carries no system type and no seeding converter.
 */
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.ComponentModel;
using System.Drawing.Design;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

[DataType(
    Name = "OpsInterfaceType",
    Text = ObjectLibOpsLocalizationDictionary.OpsInterfaceType,
    Category = ObjectLibOpsLocalizationDictionary.DeviceTypes,
    Visible = false
)]
public sealed class DbOpsInterfaceType : IDbIdProvider,
                                         INotSpecExtraEquipment
{
    /// <summary>
    /// Stored field name for DbName, passed to its DataFieldPrimitive attribute.
    /// </summary>
    private const string DbNameBase = "DbName";

    /// <summary>
    /// Наименование в базе данных
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Name = DbNameBase,
        Main = true,
        Text = ObjectLibOpsLocalizationDictionary.OpsInterfaceTypeName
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
    /// Returns DbName, so an unnamed instance shows as null.
    /// </summary>
    public override string ToString() => DbName;
}
