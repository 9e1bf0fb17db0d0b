/*
 * Picks editors for Guid and Guid? properties: a masked text box shaped like the hyphenated Guid
 * text when editable, and a text block when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;
using Eldeza.Localization;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class GuidEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(Guid) || type == typeof(Guid?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// This guard is repeated because ResolveEditor may be called without IsSupport having
			// checked the type.
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return new MaskedTextBoxEditor
			{
				ValueDataType = type,
				Mask = "AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA"
			};
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			return new TextBlockEditor();
		}
	}
}
