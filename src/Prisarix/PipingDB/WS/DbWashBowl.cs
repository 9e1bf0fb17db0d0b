/*
 * Holds the wash bowl device record and the specification reference that wraps it. DbWashBowlRef
 * gets all of its specification fields from DbConsumerRef. Its own additions are the Db accessor,
 * which yields null when the referenced object is not a DbWashBowl, and the empty object. That
 * empty object is a static on DbWashBowl that SetEmptyObject fills.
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
    /// Раковина
    /// </summary>
    [DbMapType(typeof(DbWashBowl))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Раковина,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbWashBowlRef : DbConsumerRef
    {
        /// <summary>
        /// Объект раковины
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbWashBowl Db => this.DbRef as DbWashBowl;

        /// <summary>
        /// Reads the shared static, which is null until SetEmptyObject has been called on some wash
        /// bowl.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbWashBowl.EmptyObjRef;
        }
    }

    /// <summary>
    /// Раковина
    /// </summary>
    [DataType(
        Name = "WashBowl",
        Text = PipingDBWsLocalizationDictionary.Раковина,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbWashBowl : DbVertPipeDevice
    {
        /// <summary>
        /// One call on any wash bowl instance sets the value seen by every reference, because the
        /// target is static.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// A separate static per device type keeps the wash bowls' empty object apart from the
        /// other devices'.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
