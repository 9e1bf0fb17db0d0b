/*
 * Declares the bath as a vertical pipe device, paired with a specification reference built on
 * DbConsumerRef. The reference takes quantity, label, mounting height and id from its base and
 * adds a typed Db accessor and an empty object. The empty object is a DbBath static set by
 * SetEmptyObject and null before that.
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
    /// Ванна
    /// </summary>
    [DbMapType(typeof(DbBath))]
    [SpecTable(
        Text = PipingDBWsLocalizationDictionary.Ванна,
        Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование
    )]
    public sealed class DbBathRef : DbConsumerRef
    {
        /// <summary>
        /// Ванна
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Объект)]
        public DbBath Db => this.DbRef as DbBath;

        /// <summary>
        /// All bath references return this same static rather than an object of their own.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbBath.EmptyObjRef;
        }
    }

    /// <summary>
    /// Ванна
    /// </summary>
    [DataType(
        Name = "Bath",
        Text = PipingDBWsLocalizationDictionary.Ванна,
        Category = PipingDBWsLocalizationDictionary.Устройства_Приборы
    )]
    public sealed class DbBath : DbVertPipeDevice
    {
        /// <summary>
        /// The value goes into a static, so it applies to the whole DbBath type, not just the
        /// instance it is called on.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        /// <summary>
        /// Only SetEmptyObject can assign this, because the setter is private.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
    }
}
