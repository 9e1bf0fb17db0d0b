/*
 * Holds the floor cup device record and its consumer-based specification reference. DbFloorCupRef
 * takes its specification fields from DbConsumerRef. It adds a typed accessor, which yields null
 * for a non-matching object, and an empty object. That empty object is a static on DbFloorCup that
 * SetEmptyObject assigns and that stays null until then.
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
    /// Чаша напольная
    /// </summary>
    [DbMapType(typeof(DbFloorCup))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.ЧашаНапольная,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbFloorCupRef : DbConsumerRef
    {
        /// <summary>
        /// Объект чаши напольной
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbFloorCup Db => this.DbRef as DbFloorCup;

        /// <summary>
        /// Returns the single static instance, shared by every floor cup reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbFloorCup.EmptyObjRef;
        }
    }

    /// <summary>
    /// Чаша напольная
    /// </summary>
    [DataType(
        Name = "FloorCup",
        Text = PipingDBWsLocalizationDictionary.ЧашаНапольная,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbFloorCup : DbVertPipeDevice
    {
        /// <summary>
        /// The value is written to a static, so one call on any instance applies to the whole type.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// The private setter means only SetEmptyObject changes it; other device types have their
        /// own.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
