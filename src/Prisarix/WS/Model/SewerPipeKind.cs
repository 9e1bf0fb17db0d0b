/*
 * Holds the roughness coefficients of a sewer pipe kind and computes resistance values from them.
 * n, D and A2 are serialized and shown read-only. The two Fedorov methods combine D and A2 with a
 * Reynolds number built from velocity, radius and the water viscosity constant.
 * GetResistenceFactor uses only n and the radius.
 */
using System;
using System.ComponentModel;

using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.WS.Model
{
    /// <summary>
    ///Канализациионные трубы
    /// </summary>
    [UgoType(Text = ВидКанализационнойТрубы, Version = 1)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ItemSerializable]
    public class SewerPipeKind : ItemComposite, IDbIdProvider
    {

        [UgoProperty]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Вид, Main = true)]
        [Property(Text = PlatformLocalizationDictionary.Вид, Category = PlatformLocalizationDictionary.Основные, ReadOnly = true)]
        [ItemPropertySerializable]
        public override string Name { get => base.Name; set => base.Name = value; }

        /// <summary>
        /// n feeds only GetResistenceFactor, which returns NaN unless n is positive.
        /// </summary>
        [UgoProperty]
        [DataFieldPrimitive(Text = "n")]
        [Property(Text = "n", Category = PlatformLocalizationDictionary.Основные, Description = КоэффициентШероховатости, ReadOnly = true)]
        [ItemPropertySerializable]
        public double n { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "D")]
        [Property(Text = "D", Category = PlatformLocalizationDictionary.Основные, Description = КоэффициентЭквивалентнойШероховатости, ReadOnly = true)]
        [ItemPropertySerializable]
        public double D { get; set; }

        [UgoProperty]
        [DataFieldPrimitive(Text = "A2")]
        [Property(Text = "A2", Category = PlatformLocalizationDictionary.Основные, Description = КоэффициентУчитывающийХарактерШероховатостиМатериалаТруб, ReadOnly = true)]
        [ItemPropertySerializable]
        public double A2 { get; set; }

        [ItemPropertySerializable]
        public int DbId { get; set; }

        /// <summary>
        /// Вид трубы - "sw"-канализационные
        /// </summary>
        [ItemPropertySerializable]
        public string PipeType { get; set; } = "sw";


        /// <summary>
        /// Рассчитать коэффициент сопротивления квадратично-зависимой области (по формуле Федорова)
        /// </summary>
        /// <param name="radius">внутренний радиус трубы</param>
        /// <param name="velocity">скорость потока</param>
        public double GetResistenceFedor(double radius, double velocity)
        {
            // For example, velocity 1 m/s and radius 0.05 give f = 0.05 / 0.0000013 ≈ 38462.
            var f = velocity * radius / Constants.WaterViscosity; // число Рейнольдса
            // With zero velocity, f is zero. A positive A2 then makes A2/f infinite and l negative
            // infinity, so c1 and the result become 0. If A2 is also zero, 0/0 yields NaN.
            var l = -2 * Math.Log10(D / (13.68 * radius) + A2 / f);
            // Inverting the square of l turns the logarithmic expression into the friction
            // coefficient.
            var c1 = (1 / (l * l));
            // c2 = c1·v²/(8·r·g), with g taken as 9.81.
            var c2 = 0.125 * c1 * velocity * velocity / (radius * Constants.GravitationalAcceleration);
            return (c2);
        }


        /// <summary>
        /// Uses the same logarithmic term as GetResistenceFedor but returns l scaled by 8.86
        /// instead of inverting its square.
        /// </summary>
        public double GetResistenceFactorFedor(double radius, double velocity)
        {
            var f = (velocity * radius / Constants.WaterViscosity); // число Рейнольдса
            var l = -2 * Math.Log10(D / (13.68 * radius) + A2 / f);

            var c2 = l*8.86;


            return (c2);
        }


        /// <summary>
        /// Возвращает коэффициент ламбда
        /// </summary>
        /// <param name="radius">радиус трубы</param>
        /// <returns></returns>
        public double GetResistenceFactor(double radius)
        {
            // A zero or negative n would make the square root and the division below meaningless,
            // so NaN is returned instead.
            if (n <= 0)
                return double.NaN;
            var c1 = Math.Sqrt(n);
            // Exponent = 2.5√n − 0.13 − 0.75√r(√n − 0.1). For example, n = 0.013 and r = 0.25 give
            // about 0.285 − 0.13 − 0.0053 ≈ 0.150.
            var up = (2.5 * c1) - 0.13 - 0.75 * Math.Sqrt(radius) * (c1 - 0.1);
            // A non-positive exponent is rejected with NaN rather than raised to a power.
            if (up <= 0)
                return double.NaN;
            var c2 = Math.Pow(radius, up);
            // Continuing the example, 0.25^0.150 ≈ 0.812, and 0.812 / 0.013 ≈ 62.5.
            return c2 / n;
        }

        public override string ToString() => Name;



    }
}
