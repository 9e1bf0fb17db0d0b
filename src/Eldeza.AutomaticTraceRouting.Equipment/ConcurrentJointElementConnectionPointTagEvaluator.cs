/*
 * Finds which named connection point of a piece of equipment a joint element's From or To end
 * attaches to. Both public methods check the equipment for null and pass their end to one shared
 * lookup. That lookup asks the connection points provider for the equipment's points, placed by
 * the joint element's transformation. It returns the tag of the first point whose position matches
 * that end within Meter.Epsilon.
 */
using System;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.Geometry.Axes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Equipment;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementConnectionPointTagEvaluator :
	IConcurrentJointElementConnectionPointTagEvaluator
{
	private readonly IConcurrentEquipmentConnectionPointsProvider _equipmentConnectionPointsProvider;

	public ConcurrentJointElementConnectionPointTagEvaluator(
		IConcurrentEquipmentConnectionPointsProvider equipmentConnectionPointsProvider)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipmentConnectionPointsProvider);

		_equipmentConnectionPointsProvider = equipmentConnectionPointsProvider;
	}

	public bool TryGetTagForFromSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipment);

		return TryGetConnectionPointTag(equipment, jointElement.Transformation, jointElement.From, out tag);
	}

	public bool TryGetTagForToSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipment);

		return TryGetConnectionPointTag(equipment, jointElement.Transformation, jointElement.To, out tag);
	}

	private bool TryGetConnectionPointTag(
		IEquipment equipment, TransformationMatrix jointElementTransformation,
		in ConnectionPointParameters jointElementConnectionPoint,
		out ConnectionPointTag connectionPointTag)
	{
		// Assigned first because every false return must still set the out value, so callers get
		// the default tag whenever no match is found.
		connectionPointTag = default;


		// The cast throws InvalidCastException for equipment that is not an
		// IPredefinedFamilyFacade; when the provider supplies no points the result is false.
		if (!_equipmentConnectionPointsProvider.TryGetPoints((IPredefinedFamilyFacade)equipment, jointElementTransformation,
				out var points))
		{
			return false;
		}

		// Points are checked in the provider's order and the first one within tolerance wins, so
		// two points closer than Meter.Epsilon resolve to the earlier one.
		foreach (var (tag, position) in points)
		{
			if (jointElementConnectionPoint.Position.Equals(position, Meter.Epsilon))
			{
				connectionPointTag = tag;
				return true;
			}
		}

		return false;
	}
}
