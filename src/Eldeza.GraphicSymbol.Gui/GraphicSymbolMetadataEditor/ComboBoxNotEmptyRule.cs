/*
 * WPF validation rule for the category combo box. It passes only a string that is not empty or
 * whitespace, and otherwise returns the localized category-empty message.
 */
using System.Globalization;
using System.Windows.Controls;
using Prisarix.Common.Guard;

namespace Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor
{
    public sealed class ComboBoxNotEmptyRule: ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null value throws here instead of failing validation.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // A value that is not a string, such as a number, also fails.
            if (value is string comboBoxValue && !string.IsNullOrWhiteSpace(comboBoxValue))
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(false, Eldeza.GraphicSymbol.Gui.Resources.Strings.CategoryCannotBeEmpty);
        }
    }
}
