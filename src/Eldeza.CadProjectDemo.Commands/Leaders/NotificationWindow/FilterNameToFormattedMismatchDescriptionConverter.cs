/*
 * Converts two bound values, a family name and a flag, into formatted mismatch text for the
 * notification window. When true, the flag picks filter wording; when false, it picks product
 * instance wording. The name is placed between the chosen start and end texts. Conversion back
 * throws.
 */
using System;
using System.Windows.Data;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;

namespace Eldeza.CadProjectDemo.Commands.Leaders.NotificationWindow;

internal sealed class FilterNameToFormattedMismatchDescriptionConverter : IMultiValueConverter
{
    public object? Convert(object?[] values, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(values);

        // If either value has a different type, such as a binding that has no value yet, null is
        // returned instead of text.
        if (values[0] is not String unrecognizedFamilyName || values[1] is not Boolean isInAdditionalColumn)
        {
            return null;
        }

        var textStart = isInAdditionalColumn ? Strings.UnmatchedFilterTextStart : Strings.UnmatchedProductInstanceTextStart;
        var textEnd = isInAdditionalColumn ? Strings.UnmatchedFilterTextEnd : Strings.UnmatchedProductInstanceTextEnd;
        var builder = TextFormatter.CreateBuilder();
        builder.AppendText(textStart).AppendFormattedTextPart(unrecognizedFamilyName.PossiblyEmptyNameToFormattedTextPart()).AppendText(textEnd);
        return builder.Build();
    }

    public Object?[] ConvertBack(Object? value, Type[] targetTypes, Object? parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
}
