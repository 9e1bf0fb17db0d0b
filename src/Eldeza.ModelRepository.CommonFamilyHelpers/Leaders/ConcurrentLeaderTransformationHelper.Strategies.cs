/*
 * Sends the helper's two conversions to the strategy registered for a leader binding kind.
 * GetGlobalPositions reads the kind from the leader, while the reverse conversion takes the kind
 * from the caller. Both go through GetStrategy, which fails for a kind with no registered
 * strategy.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// The strategy lookup behind both interfaces.
/// </summary>
internal sealed partial class ConcurrentLeaderTransformationHelper
{
	/// <summary>
	/// The caller supplies the kind, so it must match the one the leader's global positions were
	/// computed with, or the stored values will not reproduce them.
	/// </summary>
	private LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(
		LeaderPositionBindingKind leaderPositionBindingKind,
		in LeaderPositionParameters globalPositionParameters,
		in TransformationMatrixStruct boundInstanceTransformation,
		in TransformationMatrixStruct cameraTransformation ) =>
		GetStrategy( leaderPositionBindingKind ).ConvertGlobalLeaderPositionsToPositionsProperties( in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation );

	/// <summary>
	/// The leader's own binding kind picks the strategy; a leader bound to no instance counts as unbound.
	/// </summary>
	private LeaderPositionParameters GetGlobalPositions(
		ILeaderBase leader,
		in TransformationMatrixStruct boundInstanceTransformation,
		in TransformationMatrixStruct worldTransformation,
		in TransformationMatrixStruct cameraTransformation )
	{
		Guard.ThrowIf.Argument.IsNull( leader, nameof( leader ) );
		// The strategy then gets the leader along with the bound instance, world and camera
		// transformations.
		return GetStrategy( leader.GetPositionBindingKind() ).GetGlobalLeaderPositions( leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
	}

	/// <summary>
	/// A missing entry throws KeyNotFoundException naming the kind, rather than returning null or
	/// falling back to another strategy.
	/// </summary>
	private ILeaderTransformStrategy GetStrategy( LeaderPositionBindingKind leaderPositionBindingKind ) =>
		_leaderTransformStrategies.TryGetValue( leaderPositionBindingKind, out var strategy )
			? strategy!
			: throw new KeyNotFoundException( $"No leader transform strategy is registered for {leaderPositionBindingKind}." );
}
