/*
 * Picks one axial joint element for a trace connection point from a sequence of candidates. Only
 * the by-structure-axis case looks beyond the first candidate.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Functional;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

internal static class AxialJointElementSelector
{
	public static AxialJointElement? GetMoreSuitableJointElement(this IEnumerable<AxialJointElement> axialJointElements, 
	                                                             TraceAxisKind traceAxisKind, in ConnectionPointParameters traceConnectionPoint)
	{
		Guard.ThrowIf.Argument.IsNull(axialJointElements);
		Guard.ThrowIf.Argument.IsStructNotInitialized(traceConnectionPoint.IsInitialized);

		// For any axis kind other than the one found by intersection (by structure axis) the first
		// element is taken as is; an empty input gives null.
		if (traceAxisKind != TraceAxisKind.ByStructureAxis)
			return axialJointElements.FirstOrDefault();

		// The first candidate becomes the fallback and is returned at once unless it passes the
		// angle check and is not symmetrical. Otherwise each candidate, the first included, takes
		// the axis of its To point: Y when that point is on the same side as the trace point, X
		// otherwise. That axis is compared with the trace point's Y axis, and the first
		// codirectional candidate wins. For example, with candidates A, B and C where only B
		// matches, B is returned. With no match, A is returned.
		AxialJointElement? moreSuitable = null;
		foreach (var axialJointElement in axialJointElements)
		{
			if (moreSuitable == null)
			{
				moreSuitable = axialJointElement;

				if (!HasAxialJointElementRotationOnHalfPiAngle(axialJointElement) || axialJointElement.JointElement.IsSymmetrical())
					break;
			}

			var anotherConnectionPoint = axialJointElement.JointElement.To;
			Vector3 axis = anotherConnectionPoint.SideEquals(traceConnectionPoint) ? anotherConnectionPoint.Matrix.YAxis : anotherConnectionPoint.Matrix.XAxis;
			if (traceConnectionPoint.Matrix.YAxis.IsCodirectional(axis))
			{
				moreSuitable = axialJointElement;
				break;
			}
		}

		return moreSuitable;
	}

	/// <summary>
	/// Returns true only when the joint angle equals Angle.Pi within Angle.Epsilon and the From
	/// point has equal width and height within Length.Epsilon and no actual alignment slots.
	/// </summary>
	private static bool HasAxialJointElementRotationOnHalfPiAngle(AxialJointElement axialJointElement)
	{
		var jointElement = axialJointElement.JointElement;
		if (!jointElement.Angle.Equals(Angle.Pi, Angle.Epsilon))
			return false;

		var connectionPoint = jointElement.From;
		return connectionPoint.Width.Equals(connectionPoint.Height, Length.Epsilon) && connectionPoint.GetActualAlignmentSlotsCount() == 0;
	}
}
