/*
 * Fire cock database type whose only own logic stores, through SetEmptyObject, the empty object
 * that DbFireCockRef returns as its fallback.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;

using CAE.Db.DbObjects;
using CAE.Model.Markers;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using PipingDB.Localization;
using Localization;
using Valves;

[DataType(
    Name = "FireCock",
    Text = PipingDBLocalizationDictionary.ПожарныйКран,
    Category = PipingDBWsLocalizationDictionary.Устройства_Приборы)]
public sealed class DbFireCock : DbFixture
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so one value is shared by every fire cock instance and replaced by each
    /// SetEmptyObject call.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }
}
