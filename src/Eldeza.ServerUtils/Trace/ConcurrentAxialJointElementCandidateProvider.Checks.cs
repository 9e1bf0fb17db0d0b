using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RouteTrace;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// The other half of <see cref="ConcurrentAxialJointElementCandidateProvider"/>: the checks its candidate loop calls
/// that no file of the first commit holds.
/// </summary>
internal sealed partial class ConcurrentAxialJointElementCandidateProvider
{
	/// <summary>
	/// The direction the candidate's To side must face: towards the trace it meets, against the trace connection
	/// point's own direction.
	/// </summary>
	private static Vector3 GetExpectedToDirection(in JointElementComponent jointElementComponent) =>
		jointElementComponent.TraceConnectionPoint.RevertZDirectionAroundY().Direction;

	/// <summary>
	/// The From side, laid on the victim, can slide along the victim's axis onto the trace axis: its point of the axis
	/// kind (read facing as the victim does) on the victim direction's line meets the trace axis through the position
	/// given.
	/// </summary>
	private static bool CanTranslateJointElement(in ConnectionPointParameters jointElementFrom,
		in ConnectionPointParameters traceConnectionPoint, Vector3 victimDirection, Position3D traceAxisPosition,
		TraceAxisKind traceAxisKind)
	{
		var fromAxisPosition = jointElementFrom.RevertZDirectionAroundY().GetTraceAxisPosition(traceAxisKind);
		return LineIntersectionHelper.AreLinesIntersectOrCoincide(fromAxisPosition, victimDirection, traceAxisPosition,
			traceConnectionPoint.Direction);
	}

	/// <summary>
	/// A To side turning off the victim's axis is turned to face the trace exactly when the victim lets the element
	/// turn freely about its axis (its variations were laid in steps only); a fixed victim orientation allows no turn.
	/// </summary>
	private static bool IsToRotationNeeded(in ConnectionPointParameters jointElementTo,
		in ConnectionPointParameters victimConnectionPoint) =>
		!victimConnectionPoint.IsOrientationFixed() &&
		!jointElementTo.Direction.IsParallel(victimConnectionPoint.Direction);
}
