/*
 * Chooses the property-grid editor for ReflectionMaskOfTreeItem values. Both services are checked
 * at construction and shared by each editor built. The editable editor also needs the tree item
 * taken from the current property value, while the read-only one only renders the value as text
 * through the mask converter.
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
internal sealed class TableViewReflectionMaskEditorResolver
		: IEditorResolver
{
	private readonly ITableViewReflectionMaskProvider _provider;
	private readonly ITableViewReflectionMaskConverter _maskConverter;

	public TableViewReflectionMaskEditorResolver(
		ITableViewReflectionMaskProvider provider,
		ITableViewReflectionMaskConverter maskConverter)
	{
		ThrowIf.Argument
				.IsNull(maskConverter, nameof(maskConverter));

		ThrowIf.Argument
				.IsNull(provider, nameof(provider));

		_provider = provider;
		_maskConverter = maskConverter;
	}

	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		return type == typeof(ReflectionMaskOfTreeItem);
	}

	public ITypeEditor ResolveEditor(
		Type type,
		IPropertyDescription propertyDescription)
	{
		ThrowIf.Argument
				.IsNull(propertyDescription, nameof(propertyDescription));

		// A null value and a value of another type both come out as null here, and the variable
		// guard below stops them before TreeItem is read.
		var extendedReflectionMask =
				propertyDescription.GetValue() as ReflectionMaskOfTreeItem;

		ThrowIf.Variable
				.IsNull(extendedReflectionMask, nameof(extendedReflectionMask));

		return new TableViewReflectionMaskEditor(
				_provider,
				_maskConverter,
				extendedReflectionMask.TreeItem);
	}

	/// <summary>
	/// Type and property description are not used on this path.
	/// </summary>
	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TextBlockEditor(
				_maskConverter);
	}
}
