/*
 * Defines the urinal device as a vertical pipe device, along with its consumer-based specification
 * reference. The reference adds only a typed Db accessor and an empty object to what DbConsumerRef
 * provides. That empty object is read from a static on DbUrinal, which SetEmptyObject fills and
 * which is null before that.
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
    /// Писсуар
    /// </summary>
    [DbMapType(typeof(DbUrinal))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Писсуар,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbUrinalRef : DbConsumerRef
    {
        /// <summary>
        /// Объект писсуара
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbUrinal Db => this.DbRef as DbUrinal;

        /// <summary>
        /// Every DbUrinalRef returns the same shared static, not a per-reference object.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbUrinal.EmptyObjRef;
        }
    }

    /// <summary>
    /// Писсуар
    /// </summary>
    [DataType(
        Name = "Urinal",
        Text = PipingDBWsLocalizationDictionary.Писсуар,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbUrinal : DbVertPipeDevice
    {
        /// <summary>
        /// Assigning through any instance replaces the single static value for all urinals.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// This static belongs only to DbUrinal, so setting it does not touch other device types.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
