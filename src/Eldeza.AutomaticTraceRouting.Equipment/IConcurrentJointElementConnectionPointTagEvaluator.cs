/*
 * Declares the lookup of the connection point tag that a joint element's From or To end meets on
 * given equipment, returning false when no tag is found.
 */
using Eldeza.Geometry.Axes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Equipment;

public interface IConcurrentJointElementConnectionPointTagEvaluator
{
	bool TryGetTagForFromSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag);

	bool TryGetTagForToSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag);
}
