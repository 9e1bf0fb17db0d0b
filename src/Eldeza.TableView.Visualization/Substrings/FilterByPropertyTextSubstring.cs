/*
 * Literal-text substring for the property filter expression. It adds only a check of the text, and
 * that check runs after the base constructor has already received the text.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class FilterByPropertyTextSubstring : TextExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>
    {
        public FilterByPropertyTextSubstring(string text) : base(text)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        }
    }
}
