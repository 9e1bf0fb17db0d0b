using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  /// <summary>
  /// The half of <see cref="ConcurrentGraphicSymbolScalingMatrixCalculator"/> holding the interface's methods (in no
  /// file of the first commit; written from its call logger and its callers: Eldeza.CadViewDocuments's graphic symbol and table
  /// representations, Eldeza.ModelRepository.CommonFamilyHelpers's resize-to-connection-points provider).
  /// </summary>
  public sealed partial class ConcurrentGraphicSymbolScalingMatrixCalculator
  {
    /// <summary>
    /// The per-axis scaling that maps the graphic symbol's box sizes onto the nested (target) box sizes.
    /// </summary>
    public TransformationMatrix Calculate(BoundingBox3D graphicSymbolBoundBox, BoundingBox3D nestedBoundBox)
    {
      // A symbol or target without geometry is not scaled.
      if (graphicSymbolBoundBox.IsNone() || nestedBoundBox.IsNone())
      {
        return TransformationMatrix.Identity;
      }

      var x = CountDimensionScaling(nestedBoundBox.XSize(), graphicSymbolBoundBox.XSize());
      var y = CountDimensionScaling(nestedBoundBox.YSize(), graphicSymbolBoundBox.YSize());
      var z = CountDimensionScaling(nestedBoundBox.ZSize(), graphicSymbolBoundBox.ZSize());

      return new TransformationMatrix(Position3D.Zero, new Vector3(x, 0, 0), new Vector3(0, y, 0), new Vector3(0, 0, z));
    }

    /// <summary>
    /// The uniform scaling by a view's document scale (Eldeza.TableView for 1:100), under which annotation graphics
    /// (tables, symbols) drawn in paper units take their model size.
    /// </summary>
    public TransformationMatrixStruct Calculate(double dwgScale)
      => TransformationMatrixStruct.Identity.Scale(dwgScale);

    /// <summary>
    /// The box between two connection points and the transformation of its centre: X runs from the first point to
    /// the second (the box's length is their distance), Y is the horizontal direction across it (the zero-incline
    /// direction; the world X axis for a vertical run), Z completes the frame. The box's Y and Z sizes are the larger
    /// extents of the two points' profiles across those directions. False when the points coincide.
    /// </summary>
    public bool TryMatchConnectionPoints(TransformationMatrix position1, TransformationMatrix position2,
      in ConnectionPointParameters connectionPoint1, in ConnectionPointParameters connectionPoint2,
      out BoundingBox3D targetBoundingBox, [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfUnitSquare)
    {
      Guard.ThrowIf.Argument.IsNull(position1, nameof(position1));
      Guard.ThrowIf.Argument.IsNull(position2, nameof(position2));

      var start = position1.Translation;
      var end = position2.Translation;
      var distance = start.DistanceTo(end);
      var direction = (end - start).Normalize(ZeroVectorStrategy.DoNothing);
      if (direction.IsZero())
      {
        targetBoundingBox = default;
        transformationMatrixOfUnitSquare = null;
        return false;
      }

      var zeroInclineDirection = Vector3.ZAxis.CrossProduct(direction);
      zeroInclineDirection = zeroInclineDirection.IsZero()
        ? Vector3.XAxis
        : zeroInclineDirection.Normalize(ZeroVectorStrategy.DoNothing);
      var zAxis = direction.CrossProduct(zeroInclineDirection);

      // Angle zero of the projection runs along the profile's height, so the extent read at the zero-incline
      // direction lies across it (along Z) and the one read at Z lies along the zero-incline direction (Y).
      var zSize = Length.Max(
        GetProjectionLength(zeroInclineDirection, position1, direction, in connectionPoint1),
        GetProjectionLength(zeroInclineDirection, position2, -direction, in connectionPoint2));
      var ySize = Length.Max(
        GetProjectionLength(zAxis, position1, direction, in connectionPoint1),
        GetProjectionLength(zAxis, position2, -direction, in connectionPoint2));

      var halfX = distance.Meter / 2;
      var halfY = ySize.Meter / 2;
      var halfZ = zSize.Meter / 2;
      targetBoundingBox = new BoundingBox3D(new Position3D(halfX, halfY, halfZ), new Position3D(-halfX, -halfY, -halfZ));

      var center = new Position3D((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
      transformationMatrixOfUnitSquare = new TransformationMatrix(center, direction, zeroInclineDirection, zAxis);
      return true;
    }
  }
}
