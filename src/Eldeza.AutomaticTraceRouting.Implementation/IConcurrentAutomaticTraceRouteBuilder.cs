/*
 * Declares a route builder contract that tries to build a trace route from terminal connections, a
 * joint element sequence and straight element products keyed by connection point.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal interface IConcurrentAutomaticTraceRouteBuilder
  {
    /// <summary>
    /// When the method returns true, traceRoute is guaranteed non-null, as NotNullWhen(true)
    /// declares.
    /// </summary>
    bool TryBuildRoute(AutomaticTraceRouteTerminalConnections terminalConnections, in JointElementsSequence jointElementsSequence, ConstantDictionary<IConnectionPoint,
      ProductId> availableStraightElementProducts, [NotNullWhen(true)] out AutomaticTraceRoute? traceRoute);
  }
}
