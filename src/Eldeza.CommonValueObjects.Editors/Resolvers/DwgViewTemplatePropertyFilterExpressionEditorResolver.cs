/*
 * Connects the generic property-filter expression editor to DwgViewTemplatePropertyFilter. The
 * constructor forwards a lifetime, an expression provider and a factory of typed expression
 * converters to the base resolver. When CreateTypeEditor is invoked with a provider and a
 * converter, it returns a PropertyFilterExpressionEditor built from both.
 */
using Eldeza.Container;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class DwgViewTemplatePropertyFilterExpressionEditorResolver
        : PropertyFilterExpressionEditorResolverBase<DwgViewTemplatePropertyFilter>
    {
        /// <summary>
        /// The converter factory is typed to DwgViewTemplatePropertyFilter, while CreateTypeEditor
        /// receives the non-generic converter interface.
        /// </summary>
        public DwgViewTemplatePropertyFilterExpressionEditorResolver(
            ILifetime lifetime,
            IPropertyFilterExpressionProvider<DwgViewTemplatePropertyFilter> provider,
            IFactory<IPropertyFilterExpressionConverter<DwgViewTemplatePropertyFilter>> expressionConverterFactory)
            : base(lifetime, provider, expressionConverterFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(expressionConverterFactory);
            Guard.ThrowIf.Argument.IsNull(provider);
        }

        protected override ITypeEditor CreateTypeEditor(
            IPropertyFilterExpressionProvider<DwgViewTemplatePropertyFilter> expressionProvider,
            IPropertyFilterExpressionConverter expressionConverter)
        {
            Guard.ThrowIf.Argument.IsNull(expressionConverter);
            Guard.ThrowIf.Argument.IsNull(expressionProvider);

            // Both arguments go straight into the editor; the resolver keeps no fields of its own.
            return new PropertyFilterExpressionEditor<DwgViewTemplatePropertyFilter>(expressionProvider, expressionConverter);
        }
    }
}
