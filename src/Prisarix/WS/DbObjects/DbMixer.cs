/*
 * Declares the mixer as a pressure vertical pipe device with a specification reference built on
 * DbConsumerRef. The reference adds only a typed accessor and an empty object, and the accessor
 * yields null when the stored object is not a DbMixer. The empty object is a static on DbMixer
 * that SetEmptyObject assigns and that is null before that.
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
    /// Смеситель
    /// </summary>
    [DbMapType(typeof(DbMixer))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Смеситель,
        Category = PlatformLocalizationDictionary.Водоснабжение
    )]
    public sealed class DbMixerRef : DbConsumerRef
    {
        /// <summary>
        /// Объект смесителя
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbMixer Db => this.DbRef as DbMixer;

        /// <summary>
        /// Returns the static shared by all mixer references, not a per-reference object.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbMixer.EmptyObjRef;
        }
    }

    /// <summary>
    /// Смеситель
    /// </summary>
    [DataType(
        Name = "Mixer",
        Text = PipingDBWsLocalizationDictionary.Смеситель,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbMixer : DbPressureVertPipeDevice
    {
        /// <summary>
        /// Because the field is static, a call through any mixer instance updates the value for
        /// every mixer.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Each device class keeps its own static, so the mixers' empty object is independent of
        /// the rest.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
