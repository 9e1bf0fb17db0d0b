/*
 * Sends leader position work to the ILeaderTransformStrategy registered for a binding kind. The
 * same object serves as the conversion helper and the global position provider. The strategies
 * arrive as a list and are indexed by kind once, at construction. One instance exists per matching
 * project lifetime scope.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;

using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed partial class ConcurrentLeaderTransformationHelper :
	IConcurrentLeaderTransformationHelper,
	IConcurrentLeaderGlobalPositionProvider
{
	/// <summary>
	/// Read-only map from binding kind to strategy, filled only in the constructor.
	/// </summary>
	private readonly ConstantDictionary<LeaderPositionBindingKind, ILeaderTransformStrategy> _leaderTransformStrategies;

	public ConcurrentLeaderTransformationHelper( IReadOnlyList<ILeaderTransformStrategy> leaderTransformStrategies )
	{
		Guard.ThrowIf.Argument.IsNull( leaderTransformStrategies, nameof( leaderTransformStrategies ) );
		// Each key is the strategy's own kind: None maps to UnboundLeaderTransformStrategy and
		// ExtensionLineOnly to BoundExtensionLeaderTransformStrategy.
		_leaderTransformStrategies = leaderTransformStrategies.ToConstantDictionary( strategy => strategy.LeaderPositionBindingKind );
	}

	/// <summary>
	/// The caller passes the binding kind, which picks the strategy in the private overload.
	/// </summary>
	LeaderFamilyPositionProperties IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties(
		LeaderPositionBindingKind leaderPositionBindingKind,
		in LeaderPositionParameters globalPositionParameters,
		in TransformationMatrixStruct boundInstanceTransformation,
		in TransformationMatrixStruct cameraTransformation ) =>
		ConvertGlobalLeaderPositionsToPositionsProperties( leaderPositionBindingKind, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation );

	/// <summary>
	/// No kind is passed here, so the leader itself goes to GetGlobalPositions with the three
	/// transformations.
	/// </summary>
	LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation ) =>
		GetGlobalPositions( leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation );
}
