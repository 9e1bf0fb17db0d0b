/*
 * Picks editors for int and int? properties: an integer up-down spinner when editable, and a text
 * block when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class IntEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(int) || type == typeof(int?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The type and description arguments are ignored, and each call returns a new editor.
			return new IntegerUpDownEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new TextBlockEditor();
		}
	}
}
