/*
 * Base for length calculators bound to one equipment type, TEquipment. Untyped calls are
 * type-tested, and only matching equipment reaches the abstract typed overload that subclasses
 * implement.
 */
using System;

using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Equipment;

public abstract class ConcurrentJointElementLengthByEquipmentCalculatorBase<TEquipment> :
	IConcurrentJointElementLengthByEquipmentCalculator where TEquipment : IEquipment
{
	public Type EquipmentFacadeType => typeof(TEquipment);

	bool IConcurrentJointElementLengthByEquipmentCalculator.TryCalculateLength(in JointElement jointElement,
		IEquipment equipment, out Distance length)
	{
		return TryCalculateLength(jointElement, equipment, out length);
	}

	public bool TryCalculateLength(in JointElement jointElement, IEquipment equipment, out Distance length)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipment);

		TEquipment equipmentFacade;

		// Equipment of another type is not an error: the result is false with a default length.
		if (equipment is TEquipment facade)
		{
			equipmentFacade = facade;
		}
		else
		{
			length = default;
			return false;
		}

		// Overload resolution picks the protected abstract overload, because TEquipment matches
		// better than IEquipment.
		return TryCalculateLength(jointElement, equipmentFacade, out length);
	}

	protected abstract bool TryCalculateLength(in JointElement jointElement, TEquipment equipment,
		out Distance length);
}
