/*
 * Declares DbCleanout, a fixture data type registered as "Revision" and excluded from the TwoD
 * application, with DbCleanoutRef mapped to it; the DataType Name is this string, not the class
 * name.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbCleanout))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Ревизия, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbCleanoutRef : Prisarix.PipingDB.Valves.DbFixtureRef
    {
        /// <summary>
        /// Returns null whenever DbRef is not a DbCleanout, including while DbRef is null.
        /// </summary>
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbCleanout Db => DbRef as DbCleanout;

        protected override IDbObject EmptyDbRef()
        {
            return DbCleanout.EmptyObjRef;
        }
    }

    [DataType(Name = "Revision", Text = PipingDBLocalizationDictionary.Ревизия,
              Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов,
              ExceptApplication = new ApplicationTypeEnum[] { ApplicationTypeEnum.TwoD })]
    public sealed class DbCleanout : Prisarix.PipingDB.Valves.DbMaterialFixture
    {
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
