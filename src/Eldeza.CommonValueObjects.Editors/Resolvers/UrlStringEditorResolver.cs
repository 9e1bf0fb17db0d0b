/*
 * Maps properties whose type is exactly UrlString to a HyperlinkEditor, creating a new one per
 * call.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Toolkit.PropertyGrid.Editors.DefaultEditors;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.Localization;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

using System;

[EditorResolver]
internal sealed class UrlStringEditorResolver : IEditorResolver
{
	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		// Matching is by type equality, so only UrlString itself qualifies.
		return type == typeof(UrlString);
	}

	public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new HyperlinkEditor();
	}

	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		// The read-only request returns the same editor type as the editable one, and no
		// IsReadOnly flag is set here.
		return new HyperlinkEditor();
	}
}
