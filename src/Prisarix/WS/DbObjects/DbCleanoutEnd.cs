/*
 * Declares DbCleanoutEnd, a fixture data type registered under the name "Cleaning" and excluded
 * from the TwoD application, and DbCleanoutEndRef, which maps to it and falls back to its static
 * empty object.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbCleanoutEnd))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Прочистка, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbCleanoutEndRef : Prisarix.PipingDB.Valves.DbFixtureRef
    {
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbCleanoutEnd Db => DbRef as DbCleanoutEnd;

        protected override IDbObject EmptyDbRef()
        {
            return DbCleanoutEnd.EmptyObjRef;
        }
    }

    [DataType(Name = "Cleaning", Text = PipingDBLocalizationDictionary.Прочистка,
              Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов,
              ExceptApplication = new ApplicationTypeEnum[] { ApplicationTypeEnum.TwoD })]
    public sealed class DbCleanoutEnd : Prisarix.PipingDB.Valves.DbMaterialFixture
    {
        public static IDbObject EmptyObjRef { get; private set; }
        // Stores the empty object in a static property, so EmptyDbRef on every DbCleanoutEndRef
        // returns null until this has been called once.
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
