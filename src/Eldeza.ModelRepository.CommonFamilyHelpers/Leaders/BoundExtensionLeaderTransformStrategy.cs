/*
 * Leader strategy for positions bound through the extension line only. Its explicit interface
 * members forward to same-named methods of this partial class.
 * ConcurrentLeaderTransformationHelper selects the strategy by its binding kind.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed partial class BoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
{
	/// <summary>
	/// ExtensionLineOnly is this strategy's key in ConcurrentLeaderTransformationHelper's lookup
	/// table.
	/// </summary>
	public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.ExtensionLineOnly;

	/// <summary>
	/// Computes global leader positions from the leader and the bound instance, world and camera
	/// transformations.
	/// </summary>
	LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		GetGlobalLeaderPositions( leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );

	/// <summary>
	/// Does the reverse step: converts global positions back into the leader's 2D positions and
	/// height, using only the bound instance and camera transformations.
	/// </summary>
	LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties( in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		ConvertGlobalLeaderPositionsToPositionsProperties( in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation );
}
