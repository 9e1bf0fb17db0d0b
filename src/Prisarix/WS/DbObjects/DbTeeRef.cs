/*
 * Maps to DbTee for the spec table, returning the typed tee through Db, null when DbRef holds
 * another type, and DbTee's shared empty object from EmptyDbRef.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbTee))]
    [SpecTable(Text = PipingDBLocalizationDictionary.Тройник, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbTeeRef : DbFixtureRef
    {
        #region Свойства/Поля
        [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbTee Db => DbRef as DbTee;
        #endregion
        protected override IDbObject EmptyDbRef()
        {
            return DbTee.EmptyObjRef;
        }
    }
}
