/*
 * Chooses the check combo box editor for properties whose list or collection item type is an enum.
 * IsSupport and CreateEditorOrThrow both ask ListUtilities for a list item type first and then for
 * a collection item type. The editable and read-only paths build the same editor, and the
 * read-only path sets IsReadOnly before returning it.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.Core.Utilities;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class EnumCollectionEditorResolver : IEditorResolver
	{
		public bool RecreateOnNull => false;
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			var itemType = ListUtilities.GetListItemType(type);
			// Example: a List<Color> where Color is an enum returns true here, and a List<string>
			// falls through to the collection check.
			if (itemType is not null && itemType.IsEnum)
			{
				return true;
			}

			var collectionItemType = ListUtilities.GetCollectionItemType(type);
			return collectionItemType is not null && collectionItemType.IsEnum;
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			var editor = CreateEditorOrThrow(type);
			return editor;
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			var editor = CreateEditorOrThrow(type);
			// This must be set before the grid binds the editor, because ResolveValueBinding reads
			// it to lock the control.
			editor.IsReadOnly = true;
			return editor;
		}

		private static EnumCheckComboBoxEditor CreateEditorOrThrow(Type type)
		{
			var itemType = ListUtilities.GetListItemType(type);
			// When a list item type exists, it alone decides the result, and the collection item
			// type is checked only when there is no list item type.
			if (itemType != null)
			{
				return ResolveEditorForItemType(itemType);
			}

			var collectionItemType = ListUtilities.GetCollectionItemType(type);
			if (collectionItemType != null)
			{
				return ResolveEditorForItemType(collectionItemType);
			}

			// This is reached when the type has neither a list nor a collection item type.
			throw new NotSupportedException(type.ToString());
		}

		private static EnumCheckComboBoxEditor ResolveEditorForItemType(Type itemType)
		{
			if (itemType.IsEnum)
			{
				return new EnumCheckComboBoxEditor();
			}

			throw new NotSupportedException(itemType.ToString());
		}
	}
}
