/*
 * Defines the elbow fitting data type on DbFittingBase: dimension fields ordered 400 to 440, two
 * trimming lengths at 500 and 510, and a static empty object. Diameter, OutDiameter and
 * WallThickness are separate inputs; nothing in the type derives one from the others, so each must
 * be filled in on its own.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects
{
    [DataTypeAttribute(Name = "Elbow", Text = PipingDBLocalizationDictionary.Отвод,
       Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
    public sealed class DbElbow : DbFittingBase
    {
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловныйПроход_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Diameter { get; set; }

        [PropertyOrder(410)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.НаружнийДиаметр_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double OutDiameter { get; set; }

        [PropertyOrder(420)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double WallThickness { get; set; }

        [PropertyOrder(430)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.СтроительнаяДлинаL_Мм, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double FactoryLength { get; set; }

        /// <summary>
        /// Degree is a plain double with no range check; whatever is entered is stored as is.
        /// </summary>
        [PropertyOrder(440)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Градус, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
        public double Degree { get; set; }

        /// <summary>
        /// GeomShift1 and GeomShift2 sit in a separate category from the dimensions, and orders 500
        /// and 510 place them after every dimension field.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаПервойВетки_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift1 { get; set; }

        [PropertyOrder(510)]
        [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаВторойВетки_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
        public double GeomShift2 { get; set; }
        public static IDbObject EmptyObjRef { get; private set; }
        /// <summary>
        /// Replaces the static value read through EmptyObjRef, which is shared by all DbElbow
        /// instances.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
