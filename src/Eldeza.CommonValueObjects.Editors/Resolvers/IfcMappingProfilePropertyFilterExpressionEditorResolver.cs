/*
 * Connects the property-filter expression editor to IfcMappingPropertyFilter. The constructor
 * forwards its lifetime, expression provider and converter factory to the base resolver.
 * CreateTypeEditor turns a provider and a converter into a PropertyFilterExpressionEditor for this
 * filter type.
 */
using Eldeza.Container;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class IfcMappingProfilePropertyFilterExpressionEditorResolver
        : PropertyFilterExpressionEditorResolverBase<IfcMappingPropertyFilter>
    {
        /// <summary>
        /// Unlike the view-template resolver, this converter factory is typed to the non-generic
        /// IPropertyFilterExpressionConverter.
        /// </summary>
        public IfcMappingProfilePropertyFilterExpressionEditorResolver(
            ILifetime lifetime,
            IPropertyFilterExpressionProvider<IfcMappingPropertyFilter> provider,
            IFactory<IPropertyFilterExpressionConverter> expressionConverterFactory)
            : base(lifetime, provider, expressionConverterFactory)
        {
            Guard.ThrowIf.Argument.IsNull(expressionConverterFactory);
            Guard.ThrowIf.Argument.IsNull(provider);
            Guard.ThrowIf.Argument.IsNull(lifetime);
        }

        protected override ITypeEditor CreateTypeEditor(
            IPropertyFilterExpressionProvider<IfcMappingPropertyFilter> expressionProvider,
            IPropertyFilterExpressionConverter expressionConverter)
        {
            Guard.ThrowIf.Argument.IsNull(expressionConverter);
            Guard.ThrowIf.Argument.IsNull(expressionProvider);

            // The editor gets the typed provider and the untyped converter unchanged; nothing is
            // cached on this resolver.
            return new PropertyFilterExpressionEditor<IfcMappingPropertyFilter>(expressionProvider, expressionConverter);
        }
    }
}
