/*
 * Toilet database type whose only own logic stores the empty object that DbPanRef returns as its
 * fallback.
 */
namespace Prisarix.PipingDB.WS;


using CAE.Db.DbObjects;
using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Localization;
using Prisarix.WS.DbObjects;

[DataType(
    Name = "Pan",
    Text = PipingDBWsLocalizationDictionary.Унитаз,
    Category = PipingDBWsLocalizationDictionary.Устройства_Приборы)]
public sealed class DbPan : DbVertPipeDevice
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static, so one value is shared by every instance and replaced by each SetEmptyObject call.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }
}
