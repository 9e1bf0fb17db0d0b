/*
 * One-way WPF value converter that turns a name string, possibly empty, into formatted text
 * through a shared helper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog
{
    /// <summary>
    /// Конвертер возможно пустого имени в форматированный текст.
    /// </summary>
    internal sealed class PossiblyEmptyNameStringToFormattedTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string value throws here, before the helper is called.
            Guard.ThrowIf.Argument.IsNull(value as string, "possibleEmptyName");

            return WPF.Controls.PossiblyEmptyNameToFormattedTextHelper.PossiblyEmptyNameToFormattedText(value as string);
                
        }

        /// <summary>
        /// Reverse conversion is not supported, so bindings that use this converter must not write
        /// back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
