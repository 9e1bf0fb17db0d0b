/*
 * Leader strategy for positions with no binding. Its explicit interface members forward to
 * same-named methods of this partial class. ConcurrentLeaderTransformationHelper selects it by
 * binding kind.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed partial class UnboundLeaderTransformStrategy : ILeaderTransformStrategy
{
	/// <summary>
	/// None is this strategy's key in ConcurrentLeaderTransformationHelper's lookup table.
	/// </summary>
	public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.None;

	/// <summary>
	/// Computes global leader positions. The bound instance transformation is still passed through,
	/// even though the leader is unbound.
	/// </summary>
	LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		GetGlobalLeaderPositions( leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );

	/// <summary>
	/// Converts global positions back into the leader's 2D positions and height, using the bound
	/// instance and camera transformations.
	/// </summary>
	LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties( in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		ConvertGlobalLeaderPositionsToPositionsProperties( in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation );
}
