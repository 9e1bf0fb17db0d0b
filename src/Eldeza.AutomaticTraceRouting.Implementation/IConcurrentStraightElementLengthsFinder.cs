/*
 * Declares a try-pattern contract that finds straight element lengths from element directions and
 * a target displacement.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal interface IConcurrentStraightElementLengthsFinder
  {
    bool TryFind(ConstantList<Vector3> elementDirections, in Vector3 elementsTargetDisplacement, out StraightElementLengths elementLengths);
  }
}
