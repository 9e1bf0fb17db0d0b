/*
 * Supplies the substring-splitting step that the base converter needs for IfcMappingPropertyFilter
 * expressions, handing each expression to an injected indexed splitter.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation;

using Eldeza.CommonValueObjects.Editors;
using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.IfcMapping;
using Prisarix.Common.Guard;


using System.Collections.Generic;


[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterExpressionConverter : PropertyFilterExpressionConverterBase<IfcMappingPropertyFilter> {

    private readonly IIndexedPropertyFilterSubstringSplitter _expressionSubstringSplitter;
    
    public PropertyFilterExpressionConverter(IIndexedPropertyFilterSubstringSplitter expressionSubstringSplitter) {
        Guard.ThrowIf.Argument.IsNull(expressionSubstringSplitter);
        
        _expressionSubstringSplitter = expressionSubstringSplitter;
    }

    /// <summary>
    /// Returns the splitter's sequence as it comes; the null-forgiving operator only silences the
    /// nullable warning and adds no runtime null check.
    /// </summary>
    protected override IEnumerable<IExpressionSubstring> SplitToSubstrings(IfcMappingPropertyFilter expression) {
        Guard.ThrowIf.Argument.IsNull(expression);

        return _expressionSubstringSplitter.ExpressionToSubstrings(expression)!;
    }
}
