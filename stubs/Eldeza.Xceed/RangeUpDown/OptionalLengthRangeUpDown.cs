// Stands in for the optional length range input of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;
using Eldeza.CommonValueObjects;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Xceed.Wpf.Toolkit.RangeUpDown.Implementation
{
    /// <summary>
    /// Input of an optional length range: its two ends in millimeters, each in its own up-down; no number is an end
    /// not set, and a number no length takes leaves the range as it was.
    /// </summary>
    public class OptionalLengthRangeUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(OptionalLengthRange), typeof(OptionalLengthRangeUpDown),
            new FrameworkPropertyMetadata(OptionalLengthRange.NotSet, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((OptionalLengthRangeUpDown)d).ShowEnds((OptionalLengthRange)e.NewValue)));

        public OptionalLengthRangeUpDown()
        {
            From.ValueChanged += (_, _) => TakeEnds();
            To.ValueChanged += (_, _) => TakeEnds();
        }

        public OptionalLengthRange Value
        {
            get => (OptionalLengthRange)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public DoubleUpDown From { get; } = new();

        public DoubleUpDown To { get; } = new();

        private bool _showingEnds;

        private void ShowEnds(OptionalLengthRange range)
        {
            // The ends shown are not taken back while both are being set.
            _showingEnds = true;
            From.Value = InMillimeters(range.FromValue);
            To.Value = InMillimeters(range.ToValue);
            _showingEnds = false;
        }

        private void TakeEnds()
        {
            if (!_showingEnds && TryLength(From.Value, out var from) && TryLength(To.Value, out var to))
            {
                var range = new OptionalLengthRange(from, to);
                if (!range.Equals(Value))
                {
                    Value = range;
                }
            }
        }

        private static double? InMillimeters(OptionalLength length) =>
            length.ValueIsSet ? ValueObjectsAccess.Meter.ValueInMillimeter(length.Value.Meter) : null;

        private static bool TryLength(double? number, out OptionalLength length)
        {
            if (number is null)
            {
                length = OptionalLength.NotSet;
                return true;
            }

            var created = Length.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(number.Value), out var value);
            length = created ? new OptionalLength(value) : OptionalLength.NotSet;
            return created;
        }
    }
}
