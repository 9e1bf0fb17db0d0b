using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Geometry.Axes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// The other half of <see cref="ConcurrentJointElementInserter"/>: how far a trace's connection is from the fitting's
/// side it meets, and the fitting of the victim and of the inserted trace to the fitting, written from its callers;
/// no file of the first commit holds it.
/// </summary>
internal sealed partial class ConcurrentJointElementInserter
{
	/// <summary>
	/// The signed distance from the victim's connection to the fitting's side <paramref name="jointElementSide"/>,
	/// measured along the victim's connection direction: negative when the side lies back in the victim's run.
	/// </summary>
	private static Meter GetOffsetAlongVictim(ConnectionForJointElement victimConnection, in ConnectionPointParameters jointElementSide)
	{
		var offset = jointElementSide.Position - victimConnection.ConnectionPoint.Position;
		return offset.DotProduct(GetVictimDirection(victimConnection));
	}

	/// <summary>
	/// Fits the victim to the fitting's From side, which it meets.
	/// </summary>
	private bool TryFitVictim(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ConnectionForJointElement victimConnection,
		JointElement jointElement)
	{
		return TryFitTrace(target, writeAccess, victimConnection,
			GetOffsetAlongTrace(victimConnection, jointElement.From), jointElement.TrunkLength);
	}

	/// <summary>
	/// Fits the inserted trace to the fitting's To side, which it meets.
	/// </summary>
	private bool TryFitInsertedTrace(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ConnectionForJointElement insertedTraceConnection,
		JointElement jointElement)
	{
		return TryFitTrace(target, writeAccess, insertedTraceConnection,
			GetOffsetAlongTrace(insertedTraceConnection, jointElement.To), jointElement.TrunkLength);
	}

	/// <summary>
	/// The offset from the trace's connection to the fitting's side, along the connection's direction only.
	/// </summary>
	private static SpaceVector GetOffsetAlongTrace(ConnectionForJointElement traceConnection, in ConnectionPointParameters jointElementSide)
	{
		var offset = jointElementSide.Position - traceConnection.ConnectionPoint.Position;
		return offset.GetProjectionComponentOntoAxis(GetVictimDirection(traceConnection));
	}
}
