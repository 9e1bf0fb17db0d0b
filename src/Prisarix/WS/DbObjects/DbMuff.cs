/*
 * Defines the muff data type and DbMuffRef, which maps to it. DbMuff describes two ends with
 * matching field triples, Diameter1, DiameterOut1 and Width1, then Diameter2, DiameterOut2 and
 * Width2, plus LengthDb and MuffType; DbMuffRef exposes the typed object through Db and the shared
 * empty object through EmptyDbRef.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(DbMuff))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Переход, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class DbMuffRef : DbFixtureRef
    {
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public DbMuff Db => DbRef as DbMuff;

        protected override IDbObject EmptyDbRef()
        {
            return DbMuff.EmptyObjRef;
        }
    }

    [DataType(Name = "Muff", Text = PipingDBLocalizationDictionary.Переход, Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
    public sealed class DbMuff : DbMaterialFixture
    {
        /// <summary>
        /// Diameter is marked Visible = false and sits in the main category rather than with the
        /// two end triples; nothing here sets it from Diameter1 or Diameter2, so it has to be
        /// filled in separately.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловныйПроход_Мм, Category = PlatformLocalizationDictionary.Главное, Visible = false)]
        public double Diameter { get; set; }

        /// <summary>
        /// The orders group each end: 400 to 420 for the first triple, 430 to 450 for the second,
        /// then 460 for LengthDb.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловныйДиаметр1_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter1 { get; set; }

        [PropertyOrder(410)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнешнийДиаметр1_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterOut1 { get; set; }

        [PropertyOrder(420)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки1_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Width1 { get; set; }

        [PropertyOrder(430)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловныйДиаметр2_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter2 { get; set; }

        [PropertyOrder(440)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнешнийДиаметр2_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterOut2 { get; set; }

        [PropertyOrder(450)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки2_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Width2 { get; set; }

        /// <summary>
        /// The override adds order and label attributes to the base LengthDb and keeps plain
        /// auto-property storage.
        /// </summary>
        [PropertyOrder(460)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Длина_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public override double LengthDb { get; set; }

        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипКонструкции, Category = PlatformLocalizationDictionary.Главное)]
        public MuffType MuffType { get; set; }

        /// <summary>
        /// Static, so one empty object serves every DbMuffRef.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
