/*
 * Declares the washing machine as a vertical pipe device and gives it a consumer-based
 * specification reference. The Db accessor casts the stored reference with as, so a mismatched
 * object reads as null rather than throwing. EmptyDbRef returns the static that
 * DbWasher.SetEmptyObject assigns, and that static is null before the assignment.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Graphic.Db;
using Prisarix.PipingDB.WS.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.WS
{
    /// <summary>
    /// Стиральная машина
    /// </summary>
    [DbMapType(typeof(DbWasher))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.СтиральнаяМашина,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbWasherRef : DbConsumerRef
    {
        /// <summary>
        /// Объект стиральной машины
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbWasher Db => this.DbRef as DbWasher;

        /// <summary>
        /// Each DbWasherRef hands out the same shared empty instance stored on DbWasher.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbWasher.EmptyObjRef;
        }
    }

    /// <summary>
    /// Стиральная машина
    /// </summary>
    [DataType(
        Name = "Washer",
        Text = PipingDBWsLocalizationDictionary.СтиральнаяМашина,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbWasher : DbVertPipeDevice
    {
        /// <summary>
        /// Because the target is static, the most recent call from any instance determines the
        /// empty object for all washers.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// The setter is private, so outside code can change this only through SetEmptyObject.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
