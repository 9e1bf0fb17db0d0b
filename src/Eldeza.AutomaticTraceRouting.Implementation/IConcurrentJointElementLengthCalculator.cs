/*
 * Declares a contract that computes a Distance for a given joint element.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Geometry.Axes;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal interface IConcurrentJointElementLengthCalculator
  {
    Distance CalculateLength(in JointElement jointElement);
  }
}
