/*
 * Declares a contract that yields joint element sequences for terminal connections. Only the joint
 * element product ids in the given set may be used, and the search accepts a cancellation token.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal interface IConcurrentJointElementsSequencesFinder
  {
    IEnumerable<JointElementsSequence> FindSequences([NotNull] AutomaticTraceRouteTerminalConnections terminalConnections, [NotNull] ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken);
  }
}
