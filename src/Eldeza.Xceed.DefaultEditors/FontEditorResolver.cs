/*
 * Routes four WPF font property types (family, weight, style and stretch) to one font combo box
 * editor, and to a text block when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Windows;
using System.Windows.Media;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class FontEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			// Only these exact types match, and their nullable forms are not accepted.
			return type == typeof(FontFamily)
				|| type == typeof(FontWeight)
				|| type == typeof(FontStyle)
				|| type == typeof(FontStretch);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The same editor class is returned for all four types, and the type argument is not
			// passed on to it.
			return new FontComboBoxEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new TextBlockEditor();
		}
	}
}
