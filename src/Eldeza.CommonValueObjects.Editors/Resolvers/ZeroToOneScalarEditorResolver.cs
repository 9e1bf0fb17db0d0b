/*
 * Maps properties whose type is exactly ZeroToOneScalar to a ZeroToOneScalarUpDownEditor,
 * returning a fresh instance with IsReadOnly set when a read-only editor is requested.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Guard;
using System;

[EditorResolver]
internal sealed class ZeroToOneScalarEditorResolver : IEditorResolver
{
	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		return type == typeof(ZeroToOneScalar);
	}

	public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
	{
		// No bounds or other settings are passed in here, so the editor runs with its own
		// defaults, and the property description is not read.
		return new ZeroToOneScalarUpDownEditor();
	}

	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new ZeroToOneScalarUpDownEditor { IsReadOnly = true };
	}
}
