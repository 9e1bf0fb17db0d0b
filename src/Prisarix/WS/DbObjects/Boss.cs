/*
 * Pairs a reference class with a data type: BossRef wraps a stored object and exposes it as Boss,
 * and Boss carries the dimension fields plus a shared empty object. EmptyObjRef is static, so a
 * single SetEmptyObject call serves every BossRef, and until that call runs EmptyDbRef returns
 * null.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(Boss))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Бобышка, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class BossRef : Prisarix.PipingDB.Valves.DbFixtureRef
    {
        /// <summary>
        /// The as-cast yields null, not an exception, when DbRef holds an object of another type.
        /// </summary>
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public Boss Db => DbRef as Boss;

        protected override IDbObject EmptyDbRef()
        {
            return Boss.EmptyObjRef;
        }
    }

    [DataType(Name = "Boss", Text = PipingDBLocalizationDictionary.Бобышка, Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов, Visible = false)]
    public sealed class Boss : DbMaterialPipingDevice
    {
        /// <summary>
        /// PropertyOrder values here run from 400 to 440 in steps of 10, so a new dimension field
        /// placed between two existing ones needs an unused value such as 415.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Диаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter { get; set; }

        [PropertyOrder(410)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнутреннийДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterIn { get; set; }

        [PropertyOrder(420)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнешнийДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterOut { get; set; }

        [PropertyOrder(430)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double WallThickness { get; set; }

        [PropertyOrder(440)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.КрепежнаяРезьба_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public string BindingThread { get; set; }

        /// <summary>
        /// Static, so it is shared by all Boss instances; each SetEmptyObject call replaces the
        /// previous value.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
