/*
 * Reports which property types get a bool editor: bool and bool? get a Yes/No combo box when
 * editable and text shown through the same localized converter when read-only.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.Xceed.DefaultEditors
{
	[EditorResolver]
	public sealed class BoolEditorResolver : IEditorResolver
	{
		public bool IsSupport(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			return type == typeof(bool) || type == typeof(bool?);
		}

		public ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// A new editor is made on each call, and the type and description arguments are
			// ignored.
			return new LocalizedBoolComboBoxEditor();
		}

		public ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription)
		{
			// The converter turns true and false into the localized Yes and No strings, so
			// read-only text matches the combo box items.
			return new TextBlockEditor(new LocalizedBoolConverter());
		}
	}
}
