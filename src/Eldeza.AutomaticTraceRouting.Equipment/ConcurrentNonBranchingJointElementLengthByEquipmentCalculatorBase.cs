/*
 * Fills the typed step of ConcurrentJointElementLengthByEquipmentCalculatorBase, so equipment
 * arriving here has already passed the null and TEquipment checks. Subclasses only choose
 * TEquipment and pass in the lengths provider.
 */
using Eldeza.EquipmentConnectionPoints;
using Eldeza.Geometry.Axes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Equipment;

/// <summary>
/// Measures equipment with a single run, taking the length between the trunk start and end connection
/// points.
/// </summary>
public abstract class ConcurrentNonBranchingJointElementLengthByEquipmentCalculatorBase<TEquipment> :
	ConcurrentJointElementLengthByEquipmentCalculatorBase<TEquipment> where TEquipment : IEquipment
{
	private readonly IConcurrentEquipmentLengthsProvider _equipmentLengthsProvider;

	protected ConcurrentNonBranchingJointElementLengthByEquipmentCalculatorBase(
		IConcurrentEquipmentLengthsProvider equipmentLengthsProvider)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipmentLengthsProvider);

		_equipmentLengthsProvider = equipmentLengthsProvider;
	}

	protected override bool TryCalculateLength(in JointElement jointElement, TEquipment equipment,
		out Distance length)
	{
		Guard
			.ThrowIf.Argument.IsNull(equipment);

		// The joint element is not used, so the length depends only on the equipment. The cast
		// throws InvalidCastException for equipment that is not an IPredefinedFamilyFacade, and
		// the provider's result and length are returned unchanged.
		return _equipmentLengthsProvider.TryGetLength((IPredefinedFamilyFacade)equipment, ConnectionPointTag.TrunkStartPoint,
			ConnectionPointTag.TrunkEndPoint, out length);
	}
}
