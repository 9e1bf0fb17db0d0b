/*
 * Contract for measuring a connection point's cross-section extent at an angle, used by the
 * scaling-matrix calculator.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  public interface IConcurrentConnectionPointProjectionCalculator
  {
    Length GetProjectionLengthAtAngle(in ConnectionPointParameters pointParameters, Angle angle);
  }
}
