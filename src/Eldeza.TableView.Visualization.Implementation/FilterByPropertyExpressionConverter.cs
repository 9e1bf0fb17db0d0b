/*
 * Supplies the splitting step of the property filter expression base converter for table view
 * filter expressions. Each expression goes to the injected table view substring splitter, and the
 * splitter's sequence is returned unchanged, so any ordering or laziness in that sequence comes
 * from the splitter.
 */
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FilterByPropertyExpressionConverter : PropertyFilterExpressionConverterBase<TableViewPropertyFilterExpression>
{
    private readonly ITableViewPropertyFilterSubstringSplitter _expressionSubstringSplitter;

    public FilterByPropertyExpressionConverter(ITableViewPropertyFilterSubstringSplitter expressionSubstringSplitter)
    {
        Guard.ThrowIf.Argument.IsNull(expressionSubstringSplitter, nameof(expressionSubstringSplitter));

        _expressionSubstringSplitter = expressionSubstringSplitter;
    }

    protected override IEnumerable<IExpressionSubstring> SplitToSubstrings(TableViewPropertyFilterExpression expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        return _expressionSubstringSplitter.ExpressionToSubstrings(expression);
    }
}
