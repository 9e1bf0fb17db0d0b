/*
 * Declares a contract that reduces joint elements to a list that is distinct by geometry.
 */
using Eldeza.Geometry.Axes;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  public interface IConcurrentJointElementSelector
  {
    ConstantList<JointElement> SelectDistinctByGeometry([NotNull] IReadOnlyList<JointElement> jointElements);
  }
}
