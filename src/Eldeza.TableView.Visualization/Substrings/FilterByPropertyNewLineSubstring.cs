/*
 * Line-break substring for the property filter expression, specialized to a reference builder
 * keyed by FamilyId; all of its behaviour comes from the base class.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class FilterByPropertyNewLineSubstring : NewLineExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>
    {
    }
}
