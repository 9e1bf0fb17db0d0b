/*
 * Maps a target length against an element length onto one of the fixed proportions 0, 0.25, 0.5 or
 * 1. The private constructor allows no other value.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class ElementProportion
    {
        private const double MinProportion = 0.0;
        private const double QuarterProportion = 0.25;
        private const double HalfProportion = 0.5;
        private const double MaxProportion = 1.0;

        private ElementProportion(double value)
        {
            Value = value;
        }

        public static readonly ElementProportion WholeElement = new ElementProportion(MaxProportion);

        public static ElementProportion Create(Distance targetLength, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            // A target below Length.MinValue, compared with zero tolerance, maps to 0 before any
            // length comparison.
            if (targetLength.Meter.LessThan(Length.MinValue.Meter, Meter.Zero))
            {
                return new ElementProportion(MinProportion);
            }

            // Buckets are tested smallest first, so their order matters. For a 4 m length, a 1 m
            // target gives 0.25, 1.5 m gives 0.5, and 3 m reaches WholeElement.
            if (targetLength.Meter.LessThanOrEqual(length * QuarterProportion, Meter.Epsilon))
            {
                return new ElementProportion(QuarterProportion);
            }

            if (targetLength.Meter.LessThanOrEqual(length * HalfProportion, Meter.Epsilon))
            {
                return new ElementProportion(HalfProportion);
            }

            return WholeElement;
        }

        public double Value
        {
            get;
        }
    }

}
