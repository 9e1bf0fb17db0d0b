/*
 * Dishwasher database type whose only own logic stores, through SetEmptyObject, the empty object
 * that DbDishwasherRef hands out as its fallback.
 */
namespace Prisarix.PipingDB.WS;


using CAE.Db.DbObjects;
using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Localization;
using Prisarix.WS.DbObjects;

[DataType(
    Name = "Dishwasher",
    Text = PipingDBWsLocalizationDictionary.ПосудомоечнаяМашина,
    Category = PipingDBWsLocalizationDictionary.Устройства_Приборы)]
public sealed class DbDishwasher : DbVertPipeDevice
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so one value is shared by every dishwasher instance and replaced by each
    /// SetEmptyObject call.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }
}
