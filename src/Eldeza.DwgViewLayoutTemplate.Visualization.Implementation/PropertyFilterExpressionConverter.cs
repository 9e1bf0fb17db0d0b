/*
 * Adapts the shared property filter expression converter to DwgViewTemplatePropertyFilter: the
 * override hands each filter to the injected indexed splitter, which produces the expression
 * substrings.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PropertyFilterExpressionConverter : PropertyFilterExpressionConverterBase<DwgViewTemplatePropertyFilter>
{
    private readonly IIndexedPropertyFilterSubstringSplitter _expressionSubstringSplitter;

    public PropertyFilterExpressionConverter(IIndexedPropertyFilterSubstringSplitter expressionSubstringSplitter)
    {
        Guard.ThrowIf.Argument.IsNull(expressionSubstringSplitter);

        _expressionSubstringSplitter = expressionSubstringSplitter;
    }

    /// <summary>
    /// A null filter is rejected before the splitter is called.
    /// </summary>
    protected override IEnumerable<IExpressionSubstring> SplitToSubstrings(DwgViewTemplatePropertyFilter expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression);

        return _expressionSubstringSplitter.ExpressionToSubstrings(expression);
    }
}
