/*
 * Contract for ordering connection points along an axis. One method picks, from a sequence, the
 * points for the axis's begin and end global positions and reports success. The other reorders two
 * points in place through ref parameters, relative to their owner's transformation.
 */
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers
{
  public interface IConcurrentOrderedConnectionPointsProvider
  {
    bool TryGetAxisBeginEndConnectionPoints<TConnectionPoint>(Position3D beginAxisGlobalPosition,
      Position3D endAxisGlobalPosition, IEnumerable<ConnectionPointAdapter<TConnectionPoint>> connectionPoints,
      out ConnectionPointAdapter<TConnectionPoint> beginConnectionPoint,
      out ConnectionPointAdapter<TConnectionPoint> endConnectionPoint);
    void DetermineConnectionPointsOrder<TConnectionPoint>(TransformationMatrix connectionPointsOwnerTransformationMatrix, ref ConnectionPointAdapter<TConnectionPoint> firstConnectionPoint, ref ConnectionPointAdapter<TConnectionPoint> secondConnectionPoint);
  }
}
