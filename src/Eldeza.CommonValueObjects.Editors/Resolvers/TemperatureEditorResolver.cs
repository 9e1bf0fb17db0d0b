/*
 * Maps properties whose type is exactly Temperature to a TemperatureUpDownEditor. The read-only
 * request gets the same editor with IsReadOnly set, each call creates a new editor instance, and
 * neither the type nor the property description is read when building it.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Toolkit.PropertyGrid.Editors.DefaultEditors;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

[EditorResolver]
internal sealed class TemperatureEditorResolver : IEditorResolver
{
	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		// Exact comparison, so a type derived from Temperature is not matched.
		return type == typeof(Temperature);
	}

	public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TemperatureUpDownEditor();
	}

	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new TemperatureUpDownEditor { IsReadOnly = true };
	}
}
