/*
 * Chooses the property-grid editor for PostSummationMaskOfTreeItem values. The provider and mask
 * converter are checked once at construction and reused by every editor it returns: an editable
 * TableViewPostSummationParametersEditor, or a TextBlockEditor that shows the value as text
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
internal sealed class TableViewPostSummationParametersEditorResolver
		: IEditorResolver
{
	private readonly ITableViewPostSummationParametersProvider _provider;
	private readonly ITableViewPostSummationMaskConverter _maskConverter;

	public TableViewPostSummationParametersEditorResolver(
		ITableViewPostSummationParametersProvider provider,
		ITableViewPostSummationMaskConverter maskConverter)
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

		return type == typeof(PostSummationMaskOfTreeItem);
	}

	/// <summary>
	/// Built from the two injected services alone; unlike the sorting-order and reflection-mask
	/// resolvers, no tree item is read from the property value.
	/// </summary>
	public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TableViewPostSummationParametersEditor(_provider, _maskConverter);
	}

	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TextBlockEditor(
				_maskConverter);
	}
}
