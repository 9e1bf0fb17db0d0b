/*
 * Turns a list of exactly two positioned connection points into a bounding box and a center
 * transformation by handing both points' global positions and parameters to the scaling-matrix
 * calculator.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  public sealed class ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
    : IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
  {
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    public ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider(
      IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
    {
      Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
      _scalingMatrixCalculator = scalingMatrixCalculator;
    }

    /// <summary>
    /// Both outputs are reset first because the early false return must still assign them. With two
    /// points, the result and both outputs come straight from the calculator, and the first list
    /// element is passed as point 1.
    /// </summary>
    public bool TryGetConnectionPointsCenterTransformation(IReadOnlyList<ConnectionPointWithPosition> connectionPoints,
      out BoundingBox3D boundingBox3D,
      [MaybeNullWhen(false)]
      out TransformationMatrix transformationMatrixOfCenter)
    {
      Guard.ThrowIf.Argument.IsNull(connectionPoints, nameof(connectionPoints));
      transformationMatrixOfCenter = null;
      boundingBox3D = default;
      // Lists of zero, one, or three or more points are rejected rather than trimmed, and the
      // outputs stay null and default.
      if (connectionPoints.Count != 2)
      {
        return false;
      }

      return _scalingMatrixCalculator.TryMatchConnectionPoints(
        connectionPoints[0].GlobalPosition, connectionPoints[1].GlobalPosition
        , connectionPoints[0].ConnectionPoint, connectionPoints[1].ConnectionPoint
        , out boundingBox3D, out transformationMatrixOfCenter
      );
    }
  }
}
