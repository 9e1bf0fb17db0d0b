/*
 * Contract for deriving a bounding box and center transformation from a product instance's
 * connection points. The transformation may be null only when the method returns false, as
 * MaybeNullWhen(false) marks.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  public interface IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
  {
    bool TryGetConnectionPointsCenterTransformation(IReadOnlyList<ConnectionPointWithPosition> productInstanceConnectionPoints, out BoundingBox3D targetBoundingBox, [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfCenter);
  }
}
