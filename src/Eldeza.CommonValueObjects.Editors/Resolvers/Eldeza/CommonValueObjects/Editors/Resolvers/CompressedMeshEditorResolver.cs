/*
 * Maps properties whose declared type is exactly CompressedMesh to a text display. Both the
 * editable and the read-only request get a TextBlockEditor driven by a fresh
 * CompressedMeshToStringConverter, so the value is only shown as text and is never offered for
 * direct editing.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers.Eldeza.CommonValueObjects.Editors.Resolvers;


using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.MeshCompression;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using System;

[EditorResolver]
internal sealed class CompressedMeshEditorResolver : IEditorResolver
{
	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		// Exact type equality, so a type derived from CompressedMesh is not matched.
		return type == typeof(CompressedMesh);
	}

	public ITypeEditor ResolveEditor(
		Type type,
		IPropertyDescription propertyDescription)
	{
		return new TextBlockEditor(
				new CompressedMeshToStringConverter());
	}

	public ITypeEditor ResolveReadOnlyEditor(
		Type type,
		IPropertyDescription propertyDescription)
	{
		return new TextBlockEditor(
				new CompressedMeshToStringConverter());
	}
}
