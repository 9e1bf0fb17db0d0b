/*
 * Chooses the property-grid editor for ColumnsSortingOrderOfTreeItem values. The two injected
 * services are checked once in the constructor and then shared by every editor it builds. The
 * editable path reads the current value to get its tree item, while the read-only path only shows
 * the value as text through the order converter.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.PropertyPage.Interfaces;
using global::Eldeza.TableView.Visualization;
using Prisarix.Common.Guard;

using System;

[EditorResolver]
internal sealed class TableViewColumnsSortingOrderEditorResolver
		: IEditorResolver
{
	private readonly ITableViewColumnsSortingOrderProvider _provider;
	private readonly ITableViewColumnsSortingOrderConverter _orderConverter;

	public TableViewColumnsSortingOrderEditorResolver(
		ITableViewColumnsSortingOrderProvider provider,
		ITableViewColumnsSortingOrderConverter orderConverter)
	{
		ThrowIf.Argument
				.IsNull(orderConverter, nameof(orderConverter));

		ThrowIf.Argument
				.IsNull(provider, nameof(provider));

		_provider = provider;
		_orderConverter = orderConverter;
	}

	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		return type == typeof(ColumnsSortingOrderOfTreeItem);
	}

	public ITypeEditor ResolveEditor(
		Type type,
		IPropertyDescription propertyDescription)
	{
		ThrowIf.Argument
				.IsNull(propertyDescription, nameof(propertyDescription));

		// as yields null both for a null value and for a value of another type; the variable guard
		// below stops either case before TreeItem is dereferenced.
		var extendedSortingOrder =
				propertyDescription.GetValue() as ColumnsSortingOrderOfTreeItem;

		ThrowIf.Variable
				.IsNull(extendedSortingOrder, nameof(extendedSortingOrder));

		return new TableViewColumnsSortingOrderEditor(
				_provider,
				_orderConverter,
				extendedSortingOrder.TreeItem);
	}

	/// <summary>
	/// Needs no tree item, so it ignores the property description and reuses the shared converter
	/// for display.
	/// </summary>
	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TextBlockEditor(
				_orderConverter);
	}
}
