using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// Converts a leader's positions between global and stored (local) ones by the strategy of its binding kind.
/// </summary>
public interface IConcurrentLeaderTransformationHelper : IConcurrentLeaderGlobalPositionProvider
{
	/// <summary>
	/// The stored positions of a leader of the given binding kind that give the global positions under the bound
	/// instance's transformation and the owner view's camera.
	/// </summary>
	LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties( LeaderPositionBindingKind leaderPositionBindingKind, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation );
}
