/*
 * Holds the bidet device record and its consumer-based specification reference. DbBidetRef relies
 * on DbConsumerRef for every specification field. The Db accessor returns null when the stored
 * reference is some other type. The empty object is a static on DbBidet, null until SetEmptyObject
 * assigns it.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Graphic.Db;
using Prisarix.PipingDB.WS.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// Биде
    /// </summary>
    [DbMapType(typeof(DbBidet))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Биде,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbBidetRef : DbConsumerRef
    {
        /// <summary>
        /// Объект биде
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbBidet Db => this.DbRef as DbBidet;

        /// <summary>
        /// Gives every bidet reference the one shared static instance.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbBidet.EmptyObjRef;
        }
    }

    /// <summary>
    /// Биде
    /// </summary>
    [DataType(
        Name = "Bidet",
        Text = PipingDBWsLocalizationDictionary.Биде,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbBidet : DbVertPipeDevice
    {
        /// <summary>
        /// Any instance can set the value, and the change is seen type-wide because the field is
        /// static.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Each device class declares its own copy, so bidets do not share an empty object with
        /// other devices.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
