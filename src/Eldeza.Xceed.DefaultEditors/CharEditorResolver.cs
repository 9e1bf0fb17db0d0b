/*
 * Picks editors for char and char? properties: a masked text box limited to one character position
 * when editable, and a text block when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class CharEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(char) || type == typeof(char?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The guard is repeated here because this method can be called without IsSupport
			// having checked the type first.
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			// The property type, char or char?, becomes the editor's value type, and the single
			// "&" mask position takes any one character.
			return new MaskedTextBoxEditor
			{
				ValueDataType = type,
				Mask = "&"
			};
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new TextBlockEditor();
		}
	}
}
