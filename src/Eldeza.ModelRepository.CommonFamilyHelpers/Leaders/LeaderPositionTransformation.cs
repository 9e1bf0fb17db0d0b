using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// A leader point's way between its stored place and the view: a point that follows the bound instance is stored in
/// the instance's coordinates and carried by the instance's transformation, then by the model's motion; every point is
/// then seen through the owner view's camera. A point that does not follow the instance is stored in model coordinates.
/// </summary>
internal static class LeaderPositionTransformation
{
	/// <summary>
	/// The stored point at the given height carried into the view.
	/// </summary>
	public static Position3D ToGlobal( Position2D position, Meter height, bool followsInstance, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		var point = position.ToPosition3D( height );
		if( followsInstance )
		{
			point = worldTransformation.Transform( boundInstanceTransformation.Transform( point ) );
		}

		return cameraTransformation.Transform( point );
	}

	/// <summary>
	/// The global point brought back to where it is stored.
	/// </summary>
	public static Position3D ToLocal( Position2D position, Meter height, bool followsInstance, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		var point = cameraTransformation.Inverse().Transform( position.ToPosition3D( height ) );
		return followsInstance ? boundInstanceTransformation.Inverse().Transform( point ) : point;
	}

	/// <summary>
	/// The leader's global positions; the height is the one of the point that follows the instance, else the leader
	/// point's.
	/// </summary>
	public static LeaderPositionParameters GetGlobalPositions( in LeaderPositionParameters local, bool leaderFollowsInstance, bool extensionLineFollowsInstance, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		var leader = ToGlobal( local.LeaderPosition, local.LeaderPositionHeight, leaderFollowsInstance, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
		var extensionLine = ToGlobal( local.ExtensionLinePosition, local.LeaderPositionHeight, extensionLineFollowsInstance, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
		var height = extensionLineFollowsInstance && !leaderFollowsInstance ? extensionLine.Z : leader.Z;
		return new LeaderPositionParameters( new Position2D( leader.X, leader.Y ), new Position2D( extensionLine.X, extensionLine.Y ), height );
	}

	/// <summary>
	/// The stored positions for the global ones, the reverse of <see cref="GetGlobalPositions"/>.
	/// </summary>
	public static LeaderFamilyPositionProperties ToPositionProperties( in LeaderPositionParameters global, bool leaderFollowsInstance, bool extensionLineFollowsInstance, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation )
	{
		var leader = ToLocal( global.LeaderPosition, global.LeaderPositionHeight, leaderFollowsInstance, in boundInstanceTransformation, in cameraTransformation );
		var extensionLine = ToLocal( global.ExtensionLinePosition, global.LeaderPositionHeight, extensionLineFollowsInstance, in boundInstanceTransformation, in cameraTransformation );
		var height = extensionLineFollowsInstance && !leaderFollowsInstance ? extensionLine.Z : leader.Z;
		return new LeaderFamilyPositionProperties( new Position2D( leader.X, leader.Y ), new Position2D( extensionLine.X, extensionLine.Y ), height );
	}
}
