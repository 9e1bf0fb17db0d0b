// Stands in for PropertyGridEditorDoubleUpDown of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Globalization;

namespace Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation
{
    /// <summary>
    /// The property grid's input of a double-precision number in a unit: the number is shown in the format given,
    /// a typed number outside the minimum and maximum leaves the value as it was, and empty text gives the default
    /// value.
    /// </summary>
    public class PropertyGridEditorDoubleUpDown : DoubleUpDown
    {
        public double Minimum { get; set; } = double.MinValue;

        public double Maximum { get; set; } = double.MaxValue;

        public double? DefaultValue { get; set; }

        public string? FormatString { get; set; }

        /// <summary>
        /// The unit shown beside the number.
        /// </summary>
        public string? Unit { get; set; }

        protected override string? ToText(double? value) => value?.ToString(FormatString, CultureInfo.CurrentCulture);

        protected override void OnTextChanged(string? text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                Value = DefaultValue;
                return;
            }

            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var number) && number >= Minimum && number <= Maximum
                && !number.Equals(Value))
            {
                Value = number;
            }
        }
    }
}
