/*
 * Defines the flange data type and FlangeRef, which maps to it. Flange holds six dimension fields
 * ordered 400 to 450 in the technical category, and NumberOfHoles and PN at 200 and 210 in the
 * main category, so those two come before the dimensions; the type is registered with Visible =
 * false. FlangeRef gives the typed object through Db and the static EmptyObjRef through
 * EmptyDbRef.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects
{
    [DbMapType(typeof(Flange))]
    [CAE.Model.BoM.Spec.SpecTable(Text = PipingDBLocalizationDictionary.Фланец, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
    public sealed class FlangeRef : Prisarix.PipingDB.Valves.DbFixtureRef
    {
        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Наименование)]
        public Flange Db => DbRef as Flange;

        protected override IDbObject EmptyDbRef()
        {
            return Flange.EmptyObjRef;
        }
    }

    [DataType(Name = "Flange", Text = PipingDBLocalizationDictionary.Фланец,
              Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов, Visible = false)]
    public sealed class Flange : DbMaterialPipingDevice
    {
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДиаметрУсловный_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter { get; set; }

        [PropertyOrder(410)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.НаружныйДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double OutDiameter { get; set; }

        /// <summary>
        /// HoleCircleDiameter, InDiameter and OutDiameter are independent inputs; nothing here
        /// checks their relative sizes.
        /// </summary>
        [PropertyOrder(420)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДиаметрПоБолтовымОтверстиям_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double HoleCircleDiameter { get; set; }

        [PropertyOrder(430)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнутренийДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double InDiameter { get; set; }

        [PropertyOrder(440)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаФланца_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double WidthFlange { get; set; }

        [PropertyOrder(450)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДиаметрБолтовыхОтверстийDxn_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double DiameterOfHole { get; set; }

        /// <summary>
        /// NumberOfHoles is a double, so a fractional value such as 7.5 is stored as entered; code
        /// reading it as a count has to convert it.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Кол_воОтверстий, Category = PlatformLocalizationDictionary.Главное)]
        public double NumberOfHoles { get; set; }

        [PropertyOrder(210)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловноеДавление_Кгс_см2, Category = PlatformLocalizationDictionary.Главное)]
        public double PN { get; set; }

        /// <summary>
        /// Static and null until SetEmptyObject runs; FlangeRef.EmptyDbRef returns whatever it
        /// holds at that moment.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
