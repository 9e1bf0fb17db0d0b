/*
 * A WPF value converter that turns a boxed FamilyLocation value into whatever a
 * ConcurrentLocalizedEnumConverter built for that enum returns. Any other input, null included,
 * gives null, and converting back always throws NotSupportedException.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.FamiliesExplorer.Converters;

internal sealed class FamilyLocationConverter : IValueConverter
{
    /// <summary>
    /// Built once in the constructor and reused by every Convert call on this instance.
    /// </summary>
    private readonly IConcurrentLocalizedConverter _concurrentLocalizedEnumConverter;

    public FamilyLocationConverter() =>
        this._concurrentLocalizedEnumConverter = new ConcurrentLocalizedEnumConverter<FamilyLocation>();

    public object Convert(object value, System.Type targetType,
        object parameter, CultureInfo culture)
    {
        if (value is FamilyLocation location)
        {
            return this._concurrentLocalizedEnumConverter.Convert(location);
        }

        return null;
    }

    public object ConvertBack(object value, System.Type targetType,
        object parameter, CultureInfo culture) => throw new NotSupportedException();
}
