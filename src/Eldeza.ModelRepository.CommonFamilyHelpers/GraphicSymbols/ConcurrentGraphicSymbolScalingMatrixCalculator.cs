/*
 * Holds the projection calculator and the helpers this class uses to fit a graphic symbol between
 * two connection points. The explicit interface method forwards to the class's own
 * TryMatchConnectionPoints. GetProjectionLength turns the direction toward the other point into an
 * angle and asks the projection calculator for the cross-section extent. CountDimensionScaling
 * gives the scale factor for one bounding-box dimension.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  public sealed partial class ConcurrentGraphicSymbolScalingMatrixCalculator : IConcurrentGraphicSymbolScalingMatrixCalculator
  {
    private readonly IConcurrentConnectionPointProjectionCalculator _projectionCalculator;

    public ConcurrentGraphicSymbolScalingMatrixCalculator(IConcurrentConnectionPointProjectionCalculator projectionCalculator)
    {
      Guard.ThrowIf.Argument.IsNull(projectionCalculator, nameof(projectionCalculator));
      _projectionCalculator = projectionCalculator;
    }

    /// <summary>
    /// The angle comes from zeroInclineDirection.AngleTo, given the transformation's X axis and the
    /// normalized direction to the other point. The projection calculator folds any angle by
    /// symmetry, so θ and −θ yield the same length.
    /// </summary>
    private Length GetProjectionLength(Vector3 zeroInclineDirection, TransformationMatrix transformation,
      Vector3 normalizedDirectionToOtherPoint, in ConnectionPointParameters connectionPointParameters)
    {
      var x = transformation.XAxis;
      var angle =
        zeroInclineDirection.AngleTo(in x, in normalizedDirectionToOtherPoint);

      return _projectionCalculator.GetProjectionLengthAtAngle(in connectionPointParameters, angle);
    }

    /// <summary>
    /// Explicit interface member that passes every argument unchanged to the class's own
    /// TryMatchConnectionPoints.
    /// </summary>
    bool IConcurrentGraphicSymbolScalingMatrixCalculator.TryMatchConnectionPoints(
      TransformationMatrix position1, TransformationMatrix position2,
      in ConnectionPointParameters connectionPoint1, in ConnectionPointParameters connectionPoint2,
      out BoundingBox3D targetBoundingBox, [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfUnitSquare)
    {
      return TryMatchConnectionPoints(position1, position2, in connectionPoint1, in connectionPoint2, out targetBoundingBox, out transformationMatrixOfUnitSquare);
    }
    /// <summary>
    /// Returns the target size divided by the symbol's size for one dimension, e.g. 2 m over 0.5 m
    /// gives 4. A symbol dimension within Meter.Epsilon of zero returns 1 instead of dividing.
    /// </summary>
    private static double CountDimensionScaling(Distance nestedBoundBoxDimension, Distance graphicSymbolBoundBoxDimension)
    {
      if (graphicSymbolBoundBoxDimension.Meter.Equals(Meter.Zero, Meter.Epsilon))
      {
        return 1; //When both projections are concurrent and may be close to zero
      }

      return nestedBoundBoxDimension / graphicSymbolBoundBoxDimension;
    }
  }
}
