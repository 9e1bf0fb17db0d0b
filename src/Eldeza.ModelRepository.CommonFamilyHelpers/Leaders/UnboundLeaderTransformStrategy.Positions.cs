/*
 * Unbound leader positions go between storage and the view through the camera alone. Both points
 * are passed to LeaderPositionTransformation with following switched off, so the bound instance
 * and world transformations are taken as arguments but never applied.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// An unbound leader follows no instance: both its points are stored in model coordinates and only the owner view's camera carries them into the view.
/// </summary>
internal sealed partial class UnboundLeaderTransformStrategy
{
	/// <summary>
	/// With both flags false, the shared height rule picks the leader point's Z. The stored
	/// PositionHeight, seen through the camera, therefore becomes the global height.
	/// </summary>
	private const bool LeaderFollowsInstance = false;
	private const bool ExtensionLineFollowsInstance = false;

	private static LeaderPositionParameters GetGlobalLeaderPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		Guard.ThrowIf.Argument.IsNull( leader, nameof( leader ) );
		var local = new LeaderPositionParameters( leader.Position, leader.ExtensionLinePosition, leader.PositionHeight );
		return LeaderPositionTransformation.GetGlobalPositions( in local, LeaderFollowsInstance, ExtensionLineFollowsInstance, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
	}

	/// <summary>
	/// Only the inverse camera is applied here; for these flags the bound instance transformation
	/// is passed on but goes unused.
	/// </summary>
	private static LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties( in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		LeaderPositionTransformation.ToPositionProperties( in globalPositionParameters, LeaderFollowsInstance, ExtensionLineFollowsInstance, in boundInstanceTransformation, in cameraTransformation );
}
