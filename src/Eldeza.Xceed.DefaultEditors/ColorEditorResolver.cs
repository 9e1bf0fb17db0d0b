/*
 * Picks editors for WPF Color and Color? properties, returning a color editor for both the
 * editable and the read-only case.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Windows.Media;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class ColorEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(Color) || type == typeof(Color?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new ColorEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The read-only case gets the same editor type as the editable case, and nothing here
			// marks it as read-only.
			return new ColorEditor();
		}
	}
}
