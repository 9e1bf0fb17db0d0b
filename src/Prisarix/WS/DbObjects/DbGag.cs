/*
 * Defines the gag data type and its reference class DbGagRef. Unlike the TwoD-excluded fixtures
 * nearby, DbGag lists the applications it belongs to, FactoryData and TwoD, through Application,
 * and it implements IDbDeviceWithTubeDiameter on top of DbMaterialPipingDevice. DbGagRef reads the
 * gag through its Db cast and falls back to the static EmptyObjRef.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbGag))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Заглушка, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbGagRef : DbFixtureRef
    {
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbGag Db => DbRef as DbGag;

        /// <summary>
        /// Returns the value stored by DbGag.SetEmptyObject, which is null if that has not yet been
        /// called.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbGag.EmptyObjRef;
        }
    }

    /// <summary>
    /// Тип данных Заглушка
    /// </summary>
    [DataType(Name = "Gag", Text = PipingDBLocalizationDictionary.Заглушка, Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.FactoryData, ApplicationTypeEnum.TwoD })]
    public sealed class DbGag : DbMaterialPipingDevice, IDbDeviceWithTubeDiameter
    {
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Диаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter { get; set; }

        [PropertyOrder(410)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнешнийДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterOut { get; set; }

        [PropertyOrder(420)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double WallThickness { get; set; }

        // Only one trimming length is kept here, GeomShift1, while the elbow and tee types carry
        // two and three.
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаПервойВетки_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift1 { get; set; }

        public static IDbObject EmptyObjRef { get; private set; }
        // Overwrites the shared static value; the last call wins.
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
