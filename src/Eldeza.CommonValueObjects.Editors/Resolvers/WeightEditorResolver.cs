/*
 * Maps properties whose type is exactly Weight to a WeightUpDownEditor, setting IsReadOnly on the
 * instance created for read-only requests; neither path reads the type or the property
 * description.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

[EditorResolver]
internal sealed class WeightEditorResolver : IEditorResolver
{
	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		// Equality test, so derived types are not matched.
		return type == typeof(Weight);
	}

	public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new WeightUpDownEditor();
	}

	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new WeightUpDownEditor { IsReadOnly = true };
	}
}
