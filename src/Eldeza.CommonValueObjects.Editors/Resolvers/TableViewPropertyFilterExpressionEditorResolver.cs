/*
 * Supplies the editor for TableViewPropertyFilterExpression properties by plugging a concrete
 * editor into PropertyFilterExpressionEditorResolverBase. The lifetime, provider and converter
 * factory go to the base class, and this class only overrides CreateTypeEditor to wrap a given
 * provider and converter in a PropertyFilterExpressionEditor.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.Container;
using global::Eldeza.ExpressionEditor.Visualization;
using global::Eldeza.TableView;
using Prisarix.Common.Guard;

[EditorResolver]
internal sealed class TableViewPropertyFilterExpressionEditorResolver
		: PropertyFilterExpressionEditorResolverBase<TableViewPropertyFilterExpression>
{
	public TableViewPropertyFilterExpressionEditorResolver(
		ILifetime lifetime,
		IPropertyFilterExpressionProvider<TableViewPropertyFilterExpression> provider,
		IFactory<IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression>> expressionConverterFactory)
				: base(lifetime, provider, expressionConverterFactory)
	{
		// C# runs the base constructor first, so these guards fire only after the base class has
		// already received the same arguments.
		ThrowIf.Argument
				.IsNull(lifetime, nameof(lifetime));

		ThrowIf.Argument
				.IsNull(
						expressionConverterFactory,
						nameof(expressionConverterFactory));

		ThrowIf.Argument
				.IsNull(provider, nameof(provider));
	}

	protected override ITypeEditor CreateTypeEditor(
		IPropertyFilterExpressionProvider<TableViewPropertyFilterExpression> expressionProvider,
		IPropertyFilterExpressionConverter expressionConverter)
	{
		ThrowIf.Argument
				.IsNull(expressionConverter, nameof(expressionConverter));

		ThrowIf.Argument
				.IsNull(expressionProvider, nameof(expressionProvider));

		// The generic argument matches the base class's type argument, so the editor works with
		// the same expression type as the provider.
		return new PropertyFilterExpressionEditor<TableViewPropertyFilterExpression>(
				expressionProvider,
				expressionConverter);
	}
}
