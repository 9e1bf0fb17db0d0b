/*
 * Wraps a property filter in a TranslatedDwgViewTemplatePropertyFilter; the translator keeps no
 * state of its own.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

/// <summary>
/// Транслятор фильтра свойств.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DwgViewTemplatePropertyFilterTranslator : IPropertyFilterTranslator<DwgViewTemplatePropertyFilter>
{
    /// <inheritdoc/>
    public ITranslatedPropertyFilter<DwgViewTemplatePropertyFilter> Translate(DwgViewTemplatePropertyFilter initialExpression)
    {
        // A null filter is rejected here instead of being passed to the wrapper.
        Guard.ThrowIf.Argument.IsNull(initialExpression);

        return new TranslatedDwgViewTemplatePropertyFilter(initialExpression);
    }
}
