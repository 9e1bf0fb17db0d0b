/*
 * Turns a ReferenceValueFormulaOfTreeItem into its display text for WPF bindings by splitting the
 * formula into substrings and joining their texts. The family facade data used for splitting is
 * fetched from the provider on every conversion, and conversion back is not supported.
 */
using Eldeza.FamiliesExplorer.Interfaces;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Конвертер значений формулы
    /// </summary>
    public sealed class ReferenceValueFormulaConverter : IReferenceValueFormulaConverter, IValueConverter
    {
        /// <summary>
        /// Both collaborators are fixed at construction; Convert uses the first to split formulas
        /// and asks the second for fresh facade data on each call.
        /// </summary>
        private readonly IConcurrentReferenceValueFormulaRepresentationConverter _referenceValueFormulaRepresentationConverter;
        private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ReferenceValueFormulaConverter(IConcurrentReferenceValueFormulaRepresentationConverter referenceValueFormulaRepresentationConverter, IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
            Guard.ThrowIf.Argument.IsNull(referenceValueFormulaRepresentationConverter);

            _referenceValueFormulaRepresentationConverter = referenceValueFormulaRepresentationConverter;
            _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
        }

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value is refused; any other object that is not a
            // ReferenceValueFormulaOfTreeItem converts to an empty string.
            Guard.ThrowIf.Argument.IsNull(value);

            // The texts are joined with no separator, so substrings "A", "+" and "B" give "A+B".
            return value is ReferenceValueFormulaOfTreeItem item
                       ? _referenceValueFormulaRepresentationConverter.SplitToSubstrings(item.Formula, _actualFamilyFacadesDataProvider.GetActualFamilyFacadesData())
                                                                      .Select(s => s.Text)
                                                                      .Aggregate(new StringBuilder(), (s, substring) => s.Append(substring))
                                                                      .ToString()
                       : string.Empty;
        }

        /// <inheritdoc />
        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always returns null, so only source-to-target conversion has an effect.
            return null;
        }
    }
}
