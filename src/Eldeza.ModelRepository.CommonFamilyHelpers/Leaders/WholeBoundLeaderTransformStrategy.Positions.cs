/*
 * Whole-bound leader positions go between storage and the view with following switched on for both
 * points. Each point is carried by the bound instance, then the world, then the camera
 * transformation, and is brought back by undoing the camera and then the instance.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// The whole leader follows the bound instance: both its points are stored in the instance's coordinates.
/// </summary>
internal sealed partial class WholeBoundLeaderTransformStrategy
{
	/// <summary>
	/// With both flags true, the height rule takes the leader point's Z, since both points start at
	/// the same stored PositionHeight.
	/// </summary>
	private const bool LeaderFollowsInstance = true;
	private const bool ExtensionLineFollowsInstance = true;

	private static LeaderPositionParameters GetGlobalLeaderPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		// A null leader throws here, before any of its positions are read.
		Guard.ThrowIf.Argument.IsNull( leader, nameof( leader ) );
		var local = new LeaderPositionParameters( leader.Position, leader.ExtensionLinePosition, leader.PositionHeight );
		return LeaderPositionTransformation.GetGlobalPositions( in local, LeaderFollowsInstance, ExtensionLineFollowsInstance, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
	}

	private static LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties( in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		LeaderPositionTransformation.ToPositionProperties( in globalPositionParameters, LeaderFollowsInstance, ExtensionLineFollowsInstance, in boundInstanceTransformation, in cameraTransformation );
}
