/*
 * Declares DbCompensatingSocket, a fixture data type with no fields of its own that is excluded
 * from the TwoD application, and DbCompensatingSocketRef, which maps to it through DbMapType and
 * returns its shared empty object from EmptyDbRef.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbCompensatingSocket))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.ПатрубокКомпенсационный, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbCompensatingSocketRef : Prisarix.PipingDB.Valves.DbFixtureRef
    {
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbCompensatingSocket Db => DbRef as DbCompensatingSocket;

        protected override IDbObject EmptyDbRef()
        {
            return DbCompensatingSocket.EmptyObjRef;
        }
    }

    [DataType(Name = "CompensatingSocket", Text = PipingDBLocalizationDictionary.ПатрубокКомпенсационный,
              Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов,
              ExceptApplication = new ApplicationTypeEnum[] { ApplicationTypeEnum.TwoD })]
    public sealed class DbCompensatingSocket : Prisarix.PipingDB.Valves.DbMaterialFixture
    {
        // One static value for the whole type: it starts as null and holds whatever the latest
        // SetEmptyObject call passed in.
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
