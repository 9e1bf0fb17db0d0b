/*
 * Declares a length calculator for the equipment type given by EquipmentFacadeType, returning
 * false when no length can be given.
 */
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.ValueObjects.Common;

using System;

namespace Eldeza.AutomaticTraceRouting.Equipment;

public interface IConcurrentJointElementLengthByEquipmentCalculator
{
	Type EquipmentFacadeType { get; }

	bool TryCalculateLength(in JointElement jointElement, IEquipment equipment, out Distance length);
}
