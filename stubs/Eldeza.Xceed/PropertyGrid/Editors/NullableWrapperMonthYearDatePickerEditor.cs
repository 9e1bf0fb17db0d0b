// Stands in for NullableWrapperMonthYearDatePickerEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.CommonValueObjects;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an optional month and year with a date picker: the picked date's month and year; no date is a value not set.
    /// </summary>
    public class NullableWrapperMonthYearDatePickerEditor : TypeEditor<DatePicker>
    {
        protected override void SetValueDependencyProperty() => SetValueProperty(DatePicker.SelectedDateProperty);

        protected override IValueConverter CreateValueConverter() => new WrapperConverter();

        private sealed class WrapperConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is NullableWrapperOfStruct<MonthYearDate> { Value: { } date } ? date.Date : null;

            public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                new NullableWrapperOfStruct<MonthYearDate>(value is DateTime date ? new MonthYearDate(date) : null);
        }
    }
}
