/*
 * Defines the sink device record and the specification reference that points to it. DbSinkRef
 * takes its quantity, label, mounting height and id handling from DbConsumerRef and adds only a
 * typed accessor and an empty object. That empty object is a static on DbSink that stays null
 * until SetEmptyObject is called.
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
    /// Мойка
    /// </summary>
    [DbMapType(typeof(DbSink))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Мойка,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbSinkRef : DbConsumerRef
    {
        /// <summary>
        /// Объект мойки
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbSink Db => this.DbRef as DbSink;

        /// <summary>
        /// Returns the static held by DbSink, so every DbSinkRef gets the same empty instance
        /// instead of building its own.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbSink.EmptyObjRef;
        }
    }

    /// <summary>
    /// Мойка
    /// </summary>
    [DataType(
        Name = "Sink",
        Text = PipingDBWsLocalizationDictionary.Мойка,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbSink : DbVertPipeDevice
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes a static, so a call on any one sink sets the empty object for the whole type,
            // and the last call wins.
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Each sealed device class declares its own static, so the sinks' empty object is kept
        /// apart from every other device type's.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
