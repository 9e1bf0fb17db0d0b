/*
 * Defines the watering tap, which unlike most of the nearby devices derives from
 * DbPressureVertPipeDevice, and its consumer-based specification reference. The reference adds a
 * typed accessor, which gives null for a non-matching object. It also adds an empty object taken
 * from a static on DbWateringTap. SetEmptyObject fills that static, and it is null until then.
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
    /// Поливочный кран
    /// </summary>
    [DbMapType(typeof(DbWateringTap))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.ПоливочныйКран,
        Category = PlatformLocalizationDictionary.Водоснабжение
    )]
    public sealed class DbWateringTapRef : DbConsumerRef
    {
        /// <summary>
        /// Объект поливочного крана
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbWateringTap Db => this.DbRef as DbWateringTap;

        /// <summary>
        /// Returns the type-wide static, so all watering tap references share one empty instance.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbWateringTap.EmptyObjRef;
        }
    }


    /// <summary>
    /// Поливочный кран
    /// </summary>
    [DataType(
        Name = "WateringTap",
        Text = PipingDBWsLocalizationDictionary.ПоливочныйКран,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbWateringTap : DbPressureVertPipeDevice
    {
        /// <summary>
        /// Writing a static means a call on any one tap changes the empty object for every tap
        /// reference.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Kept per sealed type, separate from the empty objects of the other devices.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
