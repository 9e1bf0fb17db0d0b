/*
 * Holds one row of water-pipe resistance coefficients keyed by velocity V. CompareTo orders rows
 * by V, so WSPipeKind can sort its list and choose the row for a flow velocity. GetResistence
 * turns a diameter in millimetres and a velocity into a resistance value using A0, A1, C and m.
 */
using System;

using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.WS.Model
{
    /// <summary>
    /// Значения расчетных величин для определение коэффициентов сопротивлений водопроводных труб
    /// </summary>
    [UgoType(Text = ЗначенияКоэффициентовСопротивленияДляВодопроводныхТруб, Version = 0)]
    [ItemSerializable]
    public class WSPipeResistence : Item, IComparable, IDbIdProvider
    {
        public WSPipeResistence()
        {
        }

        [UgoProperty]
        [DataFieldPrimitive(Text = Скорость, Main = true)]
        [Property(Text = Скорость, Category = PlatformLocalizationDictionary.Коэффициенты, ReadOnly = true)]
        [ItemPropertySerializable]
        public double V { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "m")]
        [Property(Text = "m", Category = PlatformLocalizationDictionary.Коэффициенты, ReadOnly = true)]
        [ItemPropertySerializable]
        public double m { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "A0")]
        [Property(Text = "A0", Category = PlatformLocalizationDictionary.Коэффициенты, ReadOnly = true)]
        [ItemPropertySerializable]
        public double A0 { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "A1")]
        [Property(Text = "A1", Category = PlatformLocalizationDictionary.Коэффициенты, ReadOnly = true)]
        [ItemPropertySerializable]
        public double A1 { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "C")]
        [Property(Text = "C", Category = PlatformLocalizationDictionary.Коэффициенты, ReadOnly = true)]
        [ItemPropertySerializable]
        public double C { get; set; }

        public int CompareTo(object obj)
        {
            // Rows compare by V alone. Because of the as cast, a null or non-WSPipeResistence
            // argument leaves s null, and reading s.V then throws.
            var s = obj as WSPipeResistence;
            return V.CompareTo(s.V);
        }

        /// <summary>
        /// Rows display as their velocity threshold V.
        /// </summary>
        public override string ToString() =>
            DoubleParser.ToString(V, null);


        /// <summary>
        /// Найти сопротивление для настройки сопротивлений  (Input = 2)
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="velocity"></param>
        public double GetResistence(double diameter, double velocity)
        {
            var g = Constants.GravitationalAcceleration;
            // The diameter arrives in millimetres and is converted to metres, so 100 becomes 0.1.
            var d = diameter * 0.001;
            // Result = A1·((A0 + C/v)/d)^m / d · v²/(2g). For example, A1 = 1, A0 = 1, C = 0, m =
            // 0.3, d = 0.1 and v = 1 give 10^0.3 / 0.1 · 0.051 ≈ 1.02. A zero velocity with
            // nonzero C makes C/v infinite.
            var l = A1 * Math.Pow((A0 + C / velocity) / d, m) / d * (velocity * velocity * 0.5 / g);
            return l;
        }

        public int DbId { get; set; }
    }
}
