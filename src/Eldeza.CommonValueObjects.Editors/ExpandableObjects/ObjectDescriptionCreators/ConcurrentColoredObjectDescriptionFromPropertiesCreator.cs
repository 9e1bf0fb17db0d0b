/*
 * Expands a colored object into two property-page entries: a nullable WPF Color and a nullable
 * by-layer flag. Both entries are bound through captured lambdas to the same ColoredObject, so
 * edits write straight into it. Both also take the parent description's read-only and browsable
 * state.
 */
#nullable enable

using System.Collections.Generic;
using System.Windows.Media;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataEnum;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public class ConcurrentColoredObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<ColoredObject>
{
	/// <summary>
	/// Returns the color first and the by-layer flag second. This matches their property orders of
	/// 0 and 1.
	/// </summary>
	protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription, ColoredObject propertyDescriptionObject)
	{
		Guard.ThrowIf.Argument.IsNull(propertyDescription, "propertyDescription");
		Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");
		ValueProviderPropertyDescription colorDescription = BuildColorDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription byLayerDescription = BuildByLayerDescription(propertyDescription, propertyDescriptionObject);
		// The null in slot 1 is overwritten before the return, so callers never see a null entry.
		ValueProviderPropertyDescription[] obj = new ValueProviderPropertyDescription[2] { colorDescription, null };
		obj[1] = byLayerDescription;
		return obj;
	}

	/// <summary>
	/// The flag is bool?, so null is a valid third state that the setter stores as is. A value that
	/// is not a bool or null throws InvalidCastException when cast.
	/// </summary>
	private static ValueProviderPropertyDescription BuildByLayerDescription(IPropertyDescription propertyDescription, ColoredObject coloredObject)
	{
		return PropertyDescription.ValueProvider.New(Editors.Resources.Strings.ByLayer, new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(bool?), () => coloredObject.IsByLayer, delegate(object? value)
		{
			coloredObject.IsByLayer = (bool?)value;
		})).WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Labelled with the localized Color string and given order 0 so that it comes before the
	/// by-layer flag. The setter unboxes into System.Windows.Media.Color?, so null clears the
	/// color.
	/// </summary>
	private static ValueProviderPropertyDescription BuildColorDescription(IPropertyDescription propertyDescription, ColoredObject coloredObject)
	{
		return PropertyDescription.ValueProvider.New(Editors.Resources.Strings.Color, new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(global::System.Windows.Media.Color?), () => coloredObject.Color, delegate(object? value)
		{
			coloredObject.Color = (global::System.Windows.Media.Color?)value;
		})).WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}
}
