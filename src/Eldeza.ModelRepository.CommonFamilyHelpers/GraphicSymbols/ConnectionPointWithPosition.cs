/*
 * Pairs a connection point's parameters with its global transformation, the item type the resize
 * provider reads.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  public readonly record struct ConnectionPointWithPosition(
    in ConnectionPointParameters ConnectionPoint,
    in TransformationMatrixStruct GlobalPosition);
}
