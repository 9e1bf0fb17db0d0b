/*
 * Declares the drinking fountain as a vertical pipe device with a specification reference built on
 * DbConsumerRef. The reference inherits the quantity, label, mounting height and id members. It
 * adds a Db accessor that casts with as, so a mismatched object reads as null. It also adds an
 * empty object taken from a static that DbDrinkingFountain.SetEmptyObject fills and that is null
 * beforehand.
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
    /// Питьевой фонтанчик
    /// </summary>
    [DbMapType(typeof(DbDrinkingFountain))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.ПитьевойФонтанчик,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbDrinkingFountainRef : DbConsumerRef
    {
        /// <summary>
        /// Питьевой фонтанчик
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbDrinkingFountain Db => this.DbRef as DbDrinkingFountain;

        /// <summary>
        /// Every fountain reference returns this one shared static rather than an object of its
        /// own.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbDrinkingFountain.EmptyObjRef;
        }
    }

    /// <summary>
    /// Питьевой фонтанчик
    /// </summary>
    [DataType(
        Name = "DrinkingFountain",
        Text = PipingDBWsLocalizationDictionary.ПитьевойФонтанчик,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbDrinkingFountain : DbVertPipeDevice
    {
        /// <summary>
        /// Since the target is static, a call on any fountain instance changes the value for all of
        /// them, and the last call wins.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Kept per sealed type, apart from the other devices' empty objects, and writable only
        /// through SetEmptyObject.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
