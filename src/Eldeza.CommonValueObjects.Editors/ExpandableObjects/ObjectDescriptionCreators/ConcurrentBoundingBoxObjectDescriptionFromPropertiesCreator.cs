/*
 * Turns a bounding box object into six editable property-page entries, one for each coordinate of
 * its minimum and maximum corners. The base class calls BuildPrimitivePropertyDescriptions with
 * the parent description and the wrapped object. Each helper builds a value provider whose getter
 * reads, and whose setter writes, one nullable Meter coordinate on that same BoundingBoxObject, so
 * edits in the page change the shared object in place. Minimum entries go under the MinPosition
 * category and maximum entries under MaxPosition, and every entry copies the parent's read-only
 * and browsable state.
 */
#nullable enable

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataEnum;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

/// <summary>
/// The container attribute ties this creator's lifetime to the scope tagged with
/// IApplicationLifetimeTag, so one instance serves every bounding box within that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public class ConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<BoundingBoxObject>
{
	/// <summary>
	/// Returns the entries in a fixed order: min X, Y, Z, then max X, Y, Z. The names X, Y and Z
	/// repeat in both halves, so only the category name tells a min entry from a max entry. All six
	/// use property order 0, so the order value does not set their sequence.
	/// </summary>
	protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription, BoundingBoxObject propertyDescriptionObject)
	{
		Guard.ThrowIf.Argument.IsNull(propertyDescription, "propertyDescription");
		Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");
		ValueProviderPropertyDescription minPointXCoordinateDescription = BuildMinPointXCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription minPointYCoordinateDescription = BuildMinPointYCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription minPointZCoordinateDescription = BuildMinPointZCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription maxPointXCoordinateDescription = BuildMaxPointXCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription maxPointYCoordinateDescription = BuildMaxPointYCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription maxPointZCoordinateDescription = BuildMaxPointZCoordinateDescription(propertyDescription, propertyDescriptionObject);
		// Slot 5 starts as null and is filled on the next statement, so the returned array never
		// holds a null entry.
		ValueProviderPropertyDescription[] obj = new ValueProviderPropertyDescription[6]
		{
			minPointXCoordinateDescription,
			minPointYCoordinateDescription,
			minPointZCoordinateDescription,
			maxPointXCoordinateDescription,
			maxPointYCoordinateDescription,
			null
		};
		obj[5] = maxPointZCoordinateDescription;
		return obj;
	}

	/// <summary>
	/// Both lambdas capture boundingBoxObject, so the provider always works on the live object and
	/// not on a copy of its value. The setter unboxes object? into Meter?: null clears the
	/// coordinate, and a value of any other type throws InvalidCastException.
	/// </summary>
	private static ValueProviderPropertyDescription BuildMinPointXCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("X", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MinPointXCoordinate, delegate(object? value)
		{
			boundingBoxObject.MinPointXCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MinPosition).WithDescription("X").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Same pattern as the min X entry, but it reads and writes MinPointYCoordinate and is labelled
	/// "Y".
	/// </summary>
	private static ValueProviderPropertyDescription BuildMinPointYCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("Y", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MinPointYCoordinate, delegate(object? value)
		{
			boundingBoxObject.MinPointYCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MinPosition).WithDescription("Y").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Same pattern as the min X entry, but it reads and writes MinPointZCoordinate and is labelled
	/// "Z".
	/// </summary>
	private static ValueProviderPropertyDescription BuildMinPointZCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("Z", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MinPointZCoordinate, delegate(object? value)
		{
			boundingBoxObject.MinPointZCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MinPosition).WithDescription("Z").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Mirrors the min X entry, but it binds MaxPointXCoordinate and is filed under MaxPosition.
	/// Its display name "X" is the same as the min entry's name.
	/// </summary>
	private static ValueProviderPropertyDescription BuildMaxPointXCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("X", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MaxPointXCoordinate, delegate(object? value)
		{
			boundingBoxObject.MaxPointXCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MaxPosition).WithDescription("X").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Binds MaxPointYCoordinate under MaxPosition and is labelled "Y", with the same null and cast
	/// rules as the other coordinates.
	/// </summary>
	private static ValueProviderPropertyDescription BuildMaxPointYCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("Y", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MaxPointYCoordinate, delegate(object? value)
		{
			boundingBoxObject.MaxPointYCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MaxPosition).WithDescription("Y").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}

	/// <summary>
	/// Binds MaxPointZCoordinate under MaxPosition and is labelled "Z". It completes the last slot
	/// of the six-entry array.
	/// </summary>
	private static ValueProviderPropertyDescription BuildMaxPointZCoordinateDescription(IPropertyDescription propertyDescription, BoundingBoxObject boundingBoxObject)
	{
		return PropertyDescription.ValueProvider.New("Z", new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => boundingBoxObject.MaxPointZCoordinate, delegate(object? value)
		{
			boundingBoxObject.MaxPointZCoordinate = (Meter?)value;
		})).WithCategoryName(Editors.Resources.Strings.MaxPosition).WithDescription("Z").WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.Build();
	}
}
