// Stands in for NullableWrapperDateTimeUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.CommonValueObjects;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an optional date and time with a <see cref="DateTimeUpDown"/>: no date is a value not set.
    /// </summary>
    public class NullableWrapperDateTimeUpDownEditor : UpDownEditor<DateTimeUpDown, DateTime?>
    {
        protected override IValueConverter CreateValueConverter() => new WrapperConverter();

        private sealed class WrapperConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is NullableWrapperOfStruct<DateTime> wrapper ? wrapper.Value : null;

            public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                new NullableWrapperOfStruct<DateTime>(value as DateTime?);
        }
    }
}
