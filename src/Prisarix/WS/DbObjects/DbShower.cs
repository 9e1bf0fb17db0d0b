/*
 * Registers the shower data type and holds the empty object passed to SetEmptyObject in a static
 * property.
 */
using Prisarix.Data;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.WS.DbObjects;

[DataType(Name = "Shower", Text = PipingDBWsLocalizationDictionary.ДушеваяСетка, Category = PipingDBWsLocalizationDictionary.Устройства_Приборы)]
public sealed class DbShower : DbPressureVertPipeDevice
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // The slot is static, so a later call on any instance replaces the stored object.
        EmptyObjRef = emptyObject;
    }

    public static IDbObject EmptyObjRef { get; private set; }
}
