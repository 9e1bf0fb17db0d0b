/*
 * Contract that computes a leader's global position parameters from the bound instance, world and
 * camera transformations, all passed by readonly reference.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
  public interface IConcurrentLeaderGlobalPositionProvider
  {
    LeaderPositionParameters GetGlobalPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation);
  }
}
