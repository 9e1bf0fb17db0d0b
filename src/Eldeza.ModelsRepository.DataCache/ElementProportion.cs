/*
 * Classifies a target length against an element's length into one of four fractions: 0, 0.25, 0.5
 * or the whole element.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

using Meters = Prisarix.Common.InternationalSystemOfUnits.Meter;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ElementProportion
    {
        private const double MinProportion = 0;
        private const double QuarterProportion = 0.25;
        private const double HalfProportion = 0.5;
        private const double MaxProportion = 1;

        public static readonly ElementProportion WholeElement = new ElementProportion(MaxProportion);

        /// <summary>
        /// The constructor is private, so Create and WholeElement are the only sources and Value is
        /// always one of the four constants.
        /// </summary>
        private ElementProportion(double value)
        {
            Value = value;
        }

        /// <summary>
        /// Create allocates a new object for 0, 0.25 and 0.5 and reuses WholeElement for 1, so
        /// reference equality is only meaningful for the whole case.
        /// </summary>
        public static ElementProportion Create(Distance targetLength, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);
            
            // A target shorter than the smallest allowed length, compared with no tolerance,
            // yields proportion 0 before any fraction is tried.
            if (targetLength.Meter.LessThan(Length.MinValue.Meter, Meters.Zero))
            {
                return new ElementProportion(MinProportion);
            }
            
            // The checks run from smallest to largest fraction, each with an epsilon tolerance.
            // For an element 4 m long, a target of 0.9 m gives 0.25, 1.5 m gives 0.5 and 3 m falls
            // through to the whole element.
            if (targetLength.Meter.LessThanOrEqual(length * QuarterProportion, Meters.Epsilon))
            {
                return new ElementProportion(QuarterProportion);
            }
            
            if (targetLength.Meter.LessThanOrEqual(length * HalfProportion, Meters.Epsilon))
            {
                return new ElementProportion(HalfProportion);
            }

            return WholeElement;
        }

        public double Value { get; }
    }
}
