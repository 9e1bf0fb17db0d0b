using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Fixes a joint element laid on the victim connection between the matched victim and trace axes. Written from its
/// caller (the trace connections provider); no file of the first commit holds it.
/// </summary>
internal static class JointElementOffsetsCalculator
{
	/// <summary>
	/// The element slides with the victim's end along the victim axis until its To side's axis of the matched kind
	/// lies on the trace axis (a straight element, whose To axis runs along the victim's, does not slide); the trace's
	/// start moves from the trace axis position onto that To axis point.
	/// </summary>
	/// <returns>The element moved by the victim's offset, the victim's offset and the trace start's offset.</returns>
	public static JointElementPlacement GetFixedJointElementAndTraceOffsets(in MatchedTraceAxes axes,
		AxialJointElement candidate)
	{
		Guard.ThrowIf.Argument.IsNull(candidate);

		var jointElement = candidate.JointElement;
		// The victim's axis point may lie anywhere on its axis; the one in the From side's plane gives the To side's
		// axis point in its own plane, where the trace starts.
		var fromAxisPosition = jointElement.From.Position +
			(axes.VictimAxis.Position - jointElement.From.Position).GetPerpendicularComponentToAxis(jointElement.From.Direction);
		var toAxisPosition = TraceAxisKindHelper.GetSecondAxisPosition(jointElement.From,
			jointElement.To.RevertZDirectionAroundY(), fromAxisPosition);
		var offsetForVictimTrace = GetOffsetAlongVictimAxis(toAxisPosition - axes.TraceAxis.Position,
			axes.VictimAxis.Direction, axes.TraceAxis.Direction);

		var translation = new TransformationMatrix(new Position3D(offsetForVictimTrace.X, offsetForVictimTrace.Y,
			offsetForVictimTrace.Z), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
		var isAxial = AxialJointElement.TryCreate(jointElement.Transform(translation), candidate.Connection,
			candidate.FromTraceAxisPosition + offsetForVictimTrace, candidate.ToTraceAxisPosition + offsetForVictimTrace,
			out var fixedJointElement);
		Guard.ThrowIf.Invariant.Failed(isAxial && fixedJointElement is not null,
			"A moved axial joint element must stay axial");

		var offsetForTrace = toAxisPosition + offsetForVictimTrace - axes.TraceAxis.Position;
		return new JointElementPlacement(fixedJointElement!, offsetForVictimTrace, offsetForTrace);
	}

	/// <summary>
	/// The offset t·victimDirection that brings a line along the trace direction, <paramref name="toAxisOffset"/> from
	/// the trace axis, onto it: the parts across the trace direction cancel. Zero when the victim runs along the trace.
	/// </summary>
	private static SpaceVector GetOffsetAlongVictimAxis(SpaceVector toAxisOffset, Vector3 victimDirection,
		Vector3 traceDirection)
	{
		var offsetAcross = toAxisOffset.GetPerpendicularComponentToAxis(traceDirection).ToVector3();
		var alongTrace = victimDirection.DotProduct(traceDirection) / traceDirection.DotProduct(traceDirection);
		var victimAcross = new Vector3(victimDirection.X - traceDirection.X * alongTrace,
			victimDirection.Y - traceDirection.Y * alongTrace, victimDirection.Z - traceDirection.Z * alongTrace);
		var victimAcrossSquared = victimAcross.DotProduct(victimAcross);
		if (victimAcrossSquared <= 1e-10)
		{
			return SpaceVector.Zero;
		}

		var distance = -offsetAcross.DotProduct(victimAcross) / victimAcrossSquared;
		return new SpaceVector(Meter(victimDirection.X * distance), Meter(victimDirection.Y * distance),
			Meter(victimDirection.Z * distance));
	}

	private static Prisarix.Common.InternationalSystemOfUnits.Meter Meter(double value) =>
		Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(value);
}
