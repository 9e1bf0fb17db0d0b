/*
 * Contract for the scaling calculator. Two Calculate overloads build a scaling transformation, one
 * from a pair of bounding boxes and one from a dwgScale value. TryMatchConnectionPoints fits a box
 * and matrix between two positioned connection points.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  public interface IConcurrentGraphicSymbolScalingMatrixCalculator
  {
    TransformationMatrix Calculate(BoundingBox3D graphicSymbolBoundBox, BoundingBox3D nestedBoundBox);
    TransformationMatrixStruct Calculate(double dwgScale);
    /// <summary>
    /// The matrix output may be null when this returns false.
    /// </summary>
    bool TryMatchConnectionPoints(TransformationMatrix position1, TransformationMatrix position2, in ConnectionPointParameters connectionPoint1, in ConnectionPointParameters connectionPoint2, out BoundingBox3D targetBoundingBox, [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfUnitSquare);
  }
}
