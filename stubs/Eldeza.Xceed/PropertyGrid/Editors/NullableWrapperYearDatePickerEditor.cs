// Stands in for NullableWrapperYearDatePickerEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.CommonValueObjects;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an optional year with a date picker: the picked date's year; no date is a value not set.
    /// </summary>
    public class NullableWrapperYearDatePickerEditor : TypeEditor<DatePicker>
    {
        protected override void SetValueDependencyProperty() => SetValueProperty(DatePicker.SelectedDateProperty);

        protected override IValueConverter CreateValueConverter() => new WrapperConverter();

        private sealed class WrapperConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is NullableWrapperOfStruct<YearDate> { Value: { } date } ? date.Date : null;

            public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                new NullableWrapperOfStruct<YearDate>(value is DateTime date ? new YearDate(date) : null);
        }
    }
}
