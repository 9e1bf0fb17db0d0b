/*
 * Defines the tee fitting data type on DbFittingBase: MainDiameter1, MainDiameter2, OutDiameter
 * and Degree, three GeomShift trimming lengths, and a static empty object. The class carries
 * DbConverter with TeeDiameterConverter, and its diameter fields use explicit Name values that
 * differ from the property names.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects
{
    [DbConverter(typeof(TeeDiameterConverter))]
    [DataType(Name = "Tee", Text = PipingDBLocalizationDictionary.Тройник,
       Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
    public sealed class DbTee : DbFittingBase
    {
        /// <summary>
        /// The Name values pair as MainDiameter1 to "Diameter1", MainDiameter2 to "Diameter1_2" and
        /// OutDiameter to "Diameter2"; renaming a property leaves these strings unchanged, and
        /// changing a string changes the name the attribute reports for that field.
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр1_мм,
           Name = "Diameter1", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double MainDiameter1 { get; set; }

        /// <summary>
        /// Orders 410 and 411 leave no integer between them, so a field meant to sit between
        /// MainDiameter2 and OutDiameter needs the others renumbered.
        /// </summary>
        [PropertyOrder(410), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр2_мм,
           Name = "Diameter1_2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double MainDiameter2 { get; set; }

        [PropertyOrder(411), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОтводДиаметр_мм,
           Name = "Diameter2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double OutDiameter { get; set; }

        [PropertyOrder(420), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Градус,
           Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Degree { get; set; }

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаПервойВетки_Мм,
           Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift1 { get; set; }

        [PropertyOrder(510), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаВторойВетки_Мм,
           Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift2 { get; set; }

        [PropertyOrder(520), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаОтвода_Мм,
           Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift3 { get; set; }
        public static IDbObject EmptyObjRef { get; private set; }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
