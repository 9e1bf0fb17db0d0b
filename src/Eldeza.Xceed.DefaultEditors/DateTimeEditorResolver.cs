/*
 * Picks editors for DateTime and DateTime? properties: an up-down date and time editor when
 * editable, and a text block when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class DateTimeEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(DateTime) || type == typeof(DateTime?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The type and description arguments are ignored, and each call returns a new editor.
			return new DateTimeUpDownEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new TextBlockEditor();
		}
	}
}
