// Stands in for AxisInfo of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;

namespace Eldeza.Xceed.Wpf.Toolkit.ChartControl
{
    /// <summary>
    /// A chart axis: its title and which of its values are valid.
    /// </summary>
    public sealed class AxisInfo
    {
        private readonly Func<double, bool> _isValueValid;

        public AxisInfo(string title, Func<double, bool> isValueValid)
        {
            Guard.ThrowIf.Argument.IsNull(title, nameof(title));
            Guard.ThrowIf.Argument.IsNull(isValueValid, nameof(isValueValid));
            Title = title;
            _isValueValid = isValueValid;
        }

        public string Title { get; }

        public bool IsValid(double value) => _isValueValid(value);
    }
}
