using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

/// <summary>
/// How the leaders of one position binding kind turn their stored (local) positions into global ones and back.
/// </summary>
public interface ILeaderTransformStrategy
{
	/// <summary>
	/// The binding kind this strategy serves; <see cref="IConcurrentLeaderTransformationHelper"/> finds it by this key.
	/// </summary>
	LeaderPositionBindingKind LeaderPositionBindingKind { get; }

	/// <summary>
	/// The leader's positions in the view: its stored positions carried by the bound instance's transformation, the
	/// model's motion and the owner view's camera, as far as this binding kind follows the instance.
	/// </summary>
	LeaderPositionParameters GetGlobalLeaderPositions( ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation );

	/// <summary>
	/// The stored positions that give the given global positions under the bound instance's transformation and the
	/// owner view's camera.
	/// </summary>
	LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties( in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation );
}
