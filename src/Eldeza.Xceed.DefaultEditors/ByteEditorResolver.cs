/*
 * Picks editors for byte and byte? properties: an up-down spinner when editable, and a text block
 * when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class ByteEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			// A null type is rejected by the guard; any type other than the two byte forms returns
			// false.
			return type == typeof(byte) || type == typeof(byte?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new ByteUpDownEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// Each call returns a fresh text block editor whatever the type or description.
			return new TextBlockEditor();
		}
	}
}
