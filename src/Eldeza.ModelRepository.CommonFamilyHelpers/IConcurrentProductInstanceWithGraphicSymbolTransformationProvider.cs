/*
 * Contract that combines a product instance's initial transformation with a view projection
 * transformation into the transformation used to draw it with its graphic symbol.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers
{
  public interface IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
  {
    TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation(TransformationMatrixStruct initialProductInstanceTransformation, TransformationMatrixStruct viewProjectionTransformation);
  }
}
