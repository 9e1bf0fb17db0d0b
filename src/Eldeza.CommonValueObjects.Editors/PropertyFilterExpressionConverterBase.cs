/*
 * Base class for converters that turn a filter expression into display text. Convert accepts
 * either a PropertyFilterData record or a bare expression. In both cases it joins, in order, the
 * Text of the substrings that a subclass yields from SplitToSubstrings. ConvertBack only passes
 * expressions through.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using System.Text;

namespace Eldeza.CommonValueObjects.Editors;

public abstract class PropertyFilterExpressionConverterBase<TFilterExpression> : IPropertyFilterExpressionConverter<TFilterExpression>
        where TFilterExpression : IFilterExpression
{
    public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        if (value is PropertyFilterData<TFilterExpression> propertyFilterData)
        {
            return ReplaceParametersConditionsWithStringRepresentations(propertyFilterData.Expression);
        }
        else if (value is TFilterExpression filterExpression)
        {
            return ReplaceParametersConditionsWithStringRepresentations(filterExpression);
        }

        // Any other input, null included, shows as empty text.
        return global::System.String.Empty;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        if (value is TFilterExpression filterExpression)
        {
            return filterExpression;
        }
        // Non-expression values produce null.
        return null;
    }

    private string ReplaceParametersConditionsWithStringRepresentations(TFilterExpression expression)
    {
        var stringBuilder = new StringBuilder();
        // Pieces are joined without separators, so "Width", " > " and "5" give "Width > 5".
        foreach (var expressionSubstring in SplitToSubstrings(expression))
        {
            stringBuilder.Append(expressionSubstring.Text);
        }
        return stringBuilder.ToString();
    }

    protected abstract IEnumerable<IExpressionSubstring> SplitToSubstrings(TFilterExpression expression);
}
