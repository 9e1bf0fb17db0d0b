/*
 * Registers the wash stand data type on DbVertPipeDevice and keeps the object passed to
 * SetEmptyObject in a static property.
 */
using Prisarix.Data;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.WS.DbObjects
{
    [DataType(Name = "WashStand", Text = PipingDBWsLocalizationDictionary.Умывальник, Category = PipingDBWsLocalizationDictionary.Устройства_Приборы)]
    public sealed class DbWashStand : DbVertPipeDevice
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Every instance writes this one shared slot.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
    }
}
