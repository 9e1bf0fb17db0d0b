/*
 * Expands a 2D position object into X and Y property-page entries, each bound to a nullable Meter
 * coordinate. The getter and setter lambdas capture the same Position2DObject, so edits update it
 * in place. Both entries take the parent description's read-only and browsable state, and their
 * property orders 0 and 1 put X before Y.
 */
#nullable enable

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataEnum;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public class ConcurrentPosition2DObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<Position2DObject>
{
	/// <summary>
	/// Returns X first and then Y, matching their property orders. There is no category name, so
	/// both entries appear together without a group.
	/// </summary>
	protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription, Position2DObject propertyDescriptionObject)
	{
		Guard.ThrowIf.Argument.IsNull(propertyDescription, "propertyDescription");
		Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");
		ValueProviderPropertyDescription xCoordinateDescription = BuildXCoordinateDescription(propertyDescription, propertyDescriptionObject);
		ValueProviderPropertyDescription yCoordinateDescription = BuildYCoordinateDescription(propertyDescription, propertyDescriptionObject);
		// Slot 1 is filled with the Y entry right after the array is created, so no null is
		// returned.
		ValueProviderPropertyDescription[] obj = new ValueProviderPropertyDescription[2] { xCoordinateDescription, null };
		obj[1] = yCoordinateDescription;
		return obj;
	}

	/// <summary>
	/// The setter unboxes into Meter?: null clears YCoordinate, and a value of another type throws
	/// InvalidCastException.
	/// </summary>
	private static ValueProviderPropertyDescription BuildYCoordinateDescription(IPropertyDescription propertyDescription, Position2DObject positionObject)
	{
		return PropertyDescription.ValueProvider
			.New("Y",
				new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => positionObject.YCoordinate,
					delegate(object? value)
					{
						positionObject.YCoordinate = (Meter?)value;
					}))
			.WithDescription("Y")
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.Build();
	}

	/// <summary>
	/// Same binding as the Y entry, but it uses XCoordinate and property order 0 so that it sorts
	/// first.
	/// </summary>
	private static ValueProviderPropertyDescription BuildXCoordinateDescription(IPropertyDescription propertyDescription, Position2DObject positionObject)
	{
		return PropertyDescription.ValueProvider
			.New("X",
				new ConcurrentExpandableObjectValueProvider(propertyDescription, typeof(Meter?), () => positionObject.XCoordinate,
					delegate(object? value)
					{
						positionObject.XCoordinate = (Meter?)value;
					}))
			.WithDescription("X")
			.WithBrowsableState(propertyDescription.IsBrowsable)
			.WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Add))
			.WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
			.Build();
	}
}
